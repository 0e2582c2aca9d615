/*
 * Builds every service of the game once, before the first scene, by clearing Core and registering
 * one object per service. Each Create method turns a selector value from the loaded tags into a
 * provider, and any value it does not list falls to the default branch, usually a dummy. Register
 * both adds to Core and logs, so the log provider is registered first, and later steps reach
 * services already registered through Core.Get.
 */
using UnityEngine;

namespace Bridavia.Services.Bootstrapper
{
	/// <summary>
	/// The start of the game: before the first scene loads, it reads the selector tags and registers
	/// in Core, in dependency order, the provider each selector chooses and the services that have a
	/// single provider.
	/// </summary>
	public static class Bootstrapper
	{
		public const string MAIN_DATABASE_FILE = "Save.sav";
		public const string LOG_FILE = "Log.txt";

		/// <summary>
		/// Unity calls this once at startup, after the assemblies load and before the first scene's
		/// objects wake.
		/// </summary>
		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
		public static void Start()
		{
			// Core starts empty on every run of Start, whatever a previous run registered.
			Core.Clear();
			// Resources.Load gives null when no asset is at that path, and then the first read of
			// tags throws.
			var tags = Resources.Load<BootstrapperSelectorData>(Constants.BOOTSTRAPPERS_DATA_PATH + Constants.TAGS_PATH);

			// Only InFile selects the file logger; every other value logs through Unity. The cast
			// gives both branches of the conditional one type.
			Register<ILogService>(tags.logProvider == LogProviderType.InFile
				? new InFileLogProvider(Utils.GenerateSavePath(LOG_FILE))
				: (ILogService)new UnityLogProvider());
			// With no explicit type argument, T is the argument's static type, so this one is
			// registered under its own class, while Register(CreateX(...)) registers under the
			// interface the factory returns.
			Register(new UnityService());

			var events = Register<IEventService>(new EventProvider());
			// The broker is built on the event service just registered and is not kept anywhere
			// here.
			new MessageBroker(events);

			var database = Register(CreateDatabase(tags.database));
			// The same database object is registered a second time under IOptionsDatabase; the
			// cast throws if the selected database does not implement it.
			Register((IOptionsDatabase)database);
			Register<ISaveSlotService>(new SaveSlotProvider());
			Register<ISlotOptionsService>(new SlotOptionsProvider());
			Register<IMainDatabaseOptionsService>(new MainDatabaseOptionsProvider());
			Register<IGlobalCanvasService>(new GlobalCanvasProvider());
			Register<IPopupService>(new PopupProvider());
			// The save icon, above the popups, which every persist of the main database shows.
			Core.Get<IGlobalCanvasService>().Instantiate(Resources.Load<GameObject>("Architecture/SaveInProgress"), 4000);
			Register<IResourceService>(new ResourceProvider());
			Register<ILocalizationService>(new LocalizationProvider());
			Register<IInputService>(new RewiredInputProvider());
			Register<IUIInputService>(new UIInputProvider());
			Register(CreateControllerConnectionPopup(tags.controllerConnectionPopup));
			// Register returns the service, so its data is loaded right after registration and
			// before the streamer and the view placement below.
			Register(CreateOptions(tags.options)).LoadData();
			Register(CreateStreamer(tags.streamer));
			OptionUtils.PlaceView();
			Register<ILocalizationParametersService>(new LocalizationParametersProvider());

			Register<IAnalyticsService>(new UnityAnalyticsService());
			Register<IStatisticService>(new SimulatedStatisticProvider());
			Register(CreateAchievements(tags.achievements));
			Register<IProgressionService>(new ProgressionProvider());
			Register<IOptionalProgressionService>(new OptionalProgressionProvider());
			Register(CreateMods(tags.mod));
			Register(new SpriteModService());
			Register<IGameEventService>(new GameEventService());
			Register(CreateHeroSkins(tags.heroSkins));
			Register<ISkinJailService>(new SkinJailProvider());
			Register(new SkinSelectorService());
			Register<ISessionService>(new SessionProvider());
			Register(CreateIAP(tags.iap));
			Register(CreateAds(tags.ads));
			// The back end and the life service share the freeProgression tag: File or Cloud pair
			// a real back end with LifeProvider, anything else gives a dummy back end with
			// InfiniteLifeProvider.
			Register(CreateBackEnd(tags.freeProgression));
			Register(CreateLife(tags.freeProgression));
			Register(CreatePushNotifications(tags.pushNotifications));
			Register<ILifeNotificationsService>(new LifeNotificationsProvider());
			Register(CreateSceneProvider(tags.sceneProvider));
			Register<Proto.Services.IPrototypeService>(new Proto.Services.PrototypeProvider());
			// The pause hands itself to the prototype service as it wakes, so it comes once the
			// service is registered.
			Core.Get<IGlobalCanvasService>().Instantiate(Resources.Load<GameObject>(Proto.Services.ServiceResources.PAUSE), GlobalCanvasPriorities.PROTOTYPE_PAUSE);
			Register<ILifeSceneService>(new LifeSceneProvider());
			Register<IEndingService>(new EndingProvider());
			Register(new FPSCounter());
			Register(CreateArenaSpawning(tags.gameplayArenaZoneSpawning));
			Register(new GameplayArenaZoneService());
		}

		private static IIAPService CreateIAP(IAPProviderType type)
		{
			switch (type)
			{
				case IAPProviderType.UnityAndroid:
					return new AndroidUnityIAPProvider();
				default:
					return new DummyIAPProvider();
			}
		}

		private static IAdsService CreateAds(AdsProviderType type)
		{
			// Unity and Proxy are the only listed values; as in every factory here, the default
			// branch also catches any value no case names.
			switch (type)
			{
				case AdsProviderType.Unity:
					return new UnityAdsProvider();
				case AdsProviderType.Proxy:
					return new AdsProxyProvider();
				default:
					return new DummyAdsProvider();
			}
		}

		/// <summary>
		/// The back end that keeps the free mode's lives: simulated in a local file, or PlayFab's cloud.
		/// </summary>
		private static IBackEndService CreateBackEnd(FreeProgressionType type)
		{
			switch (type)
			{
				case FreeProgressionType.File:
					return new SimulatedBackendProvider();
				case FreeProgressionType.Cloud:
					return new AndroidPlayfabBackendProvider();
				default:
					return new DummyBackEndProvider();
			}
		}

		private static ILifeService CreateLife(FreeProgressionType type)
		{
			switch (type)
			{
				case FreeProgressionType.File:
				case FreeProgressionType.Cloud:
					return new LifeProvider();
				default:
					return new InfiniteLifeProvider();
			}
		}

		private static IPushNotificationsService CreatePushNotifications(PushNotificationsType type)
		{
			switch (type)
			{
				case PushNotificationsType.Android:
					return new AndroidPushNotificationsProvider();
				default:
					return new DummyPushNotificationsProvider();
			}
		}

		private static IGameplayArenaSpawnBehaviour CreateArenaSpawning(GameplayArenaZoneSpawningType type)
		{
			switch (type)
			{
				case GameplayArenaZoneSpawningType.FPSControlled:
					// Both limited spawn behaviours load the same ArenaZoneSpawningBehaviourData;
					// the default infinite one takes no data.
					return new FPSControlledArenaSpawn(ResourcesUtils.Load<ArenaZoneSpawningBehaviourData>());
				case GameplayArenaZoneSpawningType.MaxEnemies:
					return new MaxEnemiesGameplayArenaSpawn(ResourcesUtils.Load<ArenaZoneSpawningBehaviourData>());
				default:
					return new InfiniteArenaSpawn();
			}
		}

		private static IAchievementService CreateAchievements(AchievementsType type)
		{
			switch (type)
			{
				case AchievementsType.Steam:
					return new SteamAchievementsProvider();
				case AchievementsType.GOG:
					return new GOGAchievementsProvider();
				case AchievementsType.Android:
					return new GPGSStandarAchievementsProvider();
				case AchievementsType.AndroidFree:
					return new GPGSFreeModeAchievementsProvider();
				case AchievementsType.IOS:
					return new IOSAchievementsProvider();
				default:
					return new DummyAchievementsProvider();
			}
		}

		private static IModService CreateMods(ModType type)
		{
			switch (type)
			{
				case ModType.Steam:
					return new SteamModProvider();
				default:
					return new DummyModProvider();
			}
		}

		private static IHeroSkinsService CreateHeroSkins(HeroSkinsType type)
		{
			switch (type)
			{
				case HeroSkinsType.Modeable:
					return new HeroSkinsModProvider();
				default:
					return new HeroSkinsProvider();
			}
		}

		private static ISceneService CreateSceneProvider(SceneProviderType type)
		{
			switch (type)
			{
				case SceneProviderType.ArcadeMode:
					return new ArcadeModeSceneProvider();
				case SceneProviderType.FreeGame:
					return new FreeGameSceneProvider();
				default:
					return new SceneProvider();
			}
		}

		private static IControllerConnectionPopupService CreateControllerConnectionPopup(ControllerConectionPopupType type)
		{
			switch (type)
			{
				case ControllerConectionPopupType.Switch:
					return new RewiredSwitchAppletControllerConnectionPopupProvider();
				default:
					return new DummyControllerConnectionPopupProvider();
			}
		}

		private static IStreamerService CreateStreamer(StreamerType type)
		{
			switch (type)
			{
				case StreamerType.Twitch:
					return new TwitchService();
				default:
					return new DummyStreamerService();
			}
		}

		private static IOptionsService CreateOptions(OptionsType type)
		{
			switch (type)
			{
				case OptionsType.Console:
					return new ConsoleOptionsProvider();
				default:
					return new StandaloneOptionsProvider();
			}
		}

		private static IDataBase CreateDatabase(DatabaseType type)
		{
			switch (type)
			{
				case DatabaseType.Standard:
					// Standard keeps the save at the generated save path with usesOverlay on;
					// NinSwitch gets only the bare file name and 0; any other value gets
					// MemoryDatabase.
					return new BinaryFileDatabase(Utils.GenerateSavePath(MAIN_DATABASE_FILE), usesOverlay: true);
				case DatabaseType.NinSwitch:
					return new NSDatabase(MAIN_DATABASE_FILE, 0);
				default:
					return new MemoryDatabase();
			}
		}

		private static T Register<T>(T service)
		{
			// Core.Register gets the service first; the log line names T and the runtime class,
			// e.g. "Registered IIAPService: DummyIAPProvider" when the iap tag is not
			// UnityAndroid. A null service throws at GetType after it is already registered.
			Core.Register(service);
			Core.Log.Info($"Registered {typeof(T).Name}: {service.GetType().Name}");
			return service;
		}
	}
}
