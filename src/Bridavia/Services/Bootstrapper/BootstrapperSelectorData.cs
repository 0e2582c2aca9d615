/*
 * Stores one enum field per service in an asset made from the Reventure create menu, so each
 * service's provider is picked by editing the asset's fields rather than the code that reads them.
 */
using UnityEngine;

namespace Bridavia.Services.Bootstrapper
{
	/// <summary>
	/// The selector tags asset: one provider choice per service. An unset field is 0, the fallback.
	/// </summary>
	[CreateAssetMenu(fileName = "BootstrapperTags", menuName = "Reventure/Bootstrapper Tags")]
	public class BootstrapperSelectorData : ScriptableObject
	{
		public LogProviderType logProvider;
		public DatabaseType database;
		public OptionsType options;
		public SceneProviderType sceneProvider;
		public AchievementsType achievements;
		public AdsProviderType ads;
		public IAPProviderType iap;
		public FreeProgressionType freeProgression;
		public PushNotificationsType pushNotifications;
		public HeroSkinsType heroSkins;
		public ModType mod;
		public StreamerType streamer;
		public ControllerConectionPopupType controllerConnectionPopup;
		public VirtualKeyboardType virtualKeyboard;
		public GameplayArenaZoneSpawningType gameplayArenaZoneSpawning;
	}
}
