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

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
		public static void Start()
		{
			Core.Clear();
			var tags = Resources.Load<BootstrapperSelectorData>(Constants.BOOTSTRAPPERS_DATA_PATH + Constants.TAGS_PATH);

			Register<ILogService>(tags.logProvider == LogProviderType.InFile
				? new InFileLogProvider(Utils.GenerateSavePath(LOG_FILE))
				: (ILogService)new UnityLogProvider());
			Register(new UnityService());

			var events = Register<IEventService>(new EventProvider());
			new MessageBroker(events);

			var database = Register(CreateDatabase(tags.database));
			Register((IOptionsDatabase)database);
			Register<ISaveSlotService>(new SaveSlotProvider());
			Register<ISlotOptionsService>(new SlotOptionsProvider());
			Register<IMainDatabaseOptionsService>(new MainDatabaseOptionsProvider());
			Register<IGlobalCanvasService>(new GlobalCanvasProvider());
			Register<IResourceService>(new ResourceProvider());
		}

		private static IDataBase CreateDatabase(DatabaseType type)
		{
			switch (type)
			{
				case DatabaseType.Standard:
					return new BinaryFileDatabase(Utils.GenerateSavePath(MAIN_DATABASE_FILE));
				case DatabaseType.NinSwitch:
					return new NSDatabase(MAIN_DATABASE_FILE, 0);
				default:
					return new MemoryDatabase();
			}
		}

		private static T Register<T>(T service)
		{
			Core.Register(service);
			Core.Log.Info($"Registered {typeof(T).Name}: {service.GetType().Name}");
			return service;
		}
	}
}
