/// <summary>
/// Path strings for service assets and data; SPRITE_SKIN_SERVICE_RESOURCES and EVENTS_SEASONS carry
/// no folder, unlike the rest.
/// </summary>
public static class ServiceResources
{
	public const string GLOBAL_CANVAS = "Architecture/GlobalCanvas";
	public const string OPTIONS = "Architecture/Options/Options";
	public const string SKIN_SELECTION = "Architecture/SkinSelector";
	public const string SCENE_MODEL = "DataModels/SceneModel";
    public const string SPRITE_SKIN_SERVICE_RESOURCES = "SpriteSkinServiceResources";
    public const string EVENTS_SEASONS = "EventsSeasons";
    public const string UI_INPUT_DEFAULT_SETTINGS = "Data/Input/UIInputData";
}
