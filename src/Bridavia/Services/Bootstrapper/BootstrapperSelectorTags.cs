/*
 * Path strings and enums that name alternative platform or provider variants for the bootstrapper.
 * Eight of the fourteen enums start with Dummy, and every enum pins its first member to zero, so
 * that member is what an unset field holds.
 */
using System;

using UnityEngine;

namespace Bridavia.Services.Bootstrapper
{
	public static class Constants
	{
		public const string BOOTSTRAPPERS_DATA_PATH = "Data/Bootstrapper";
		/// <summary>
		/// Unlike BOOTSTRAPPERS_DATA_PATH, this begins with a slash, so it reads as a suffix to
		/// append after another path.
		/// </summary>
		public const string TAGS_PATH = "/BootstrapperTags";
		public const string EDITOR_DATA_PATH = "/Editor/EditorBootstrapperSelectorData";
	}

	public enum AchievementsType
	{
		/// <summary>
		/// Explicitly zero, so an unset AchievementsType field reads as Dummy.
		/// </summary>
		Dummy = 0,
		Steam,
		GOG,
		Android,
		AndroidFree,
		IOS,
	}

	public enum AdsProviderType
	{
		Dummy = 0,
		Unity,
		Proxy,
	}

	public enum ControllerConectionPopupType
	{
		None = 0,
		Switch,
	}

	public enum DatabaseType
	{
		Memory = 0,
		Standard,
		NinSwitch
	}

	public enum FreeProgressionType
	{
		Dummy = 0,
		File,
		Cloud,
	}

	public enum GameplayArenaZoneSpawningType
	{
		Infinite = 0,
		FPSControlled,
		MaxEnemies,
	}

	public enum HeroSkinsType
	{
		Standard = 0,
		Modeable,
	}

	public enum IAPProviderType
	{
		Dummy = 0,
		UnityAndroid,
	}

	public enum ModType
	{
		Dummy = 0,
		Steam
	}

	public enum OptionsType
	{
		Standalone = 0,
		Console
	}

	public enum PushNotificationsType
	{
		Dummy = 0,
		Android,
	}

	public enum SceneProviderType
	{
		Standard = 0,
		ArcadeMode,
		FreeGame,
	}

	public enum StreamerType
	{
		Dummy = 0,
		Twitch,
	}

	public enum VirtualKeyboardType
	{
		Dummy = 0,
		Switch,
	}
}
