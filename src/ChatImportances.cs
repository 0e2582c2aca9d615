/// <summary>
/// Kinds of chat speaker; Undefined is the default zero value.
/// </summary>
public enum ChatImportances
{
    Undefined,
    Signpost,
    NPC,
    ChatHero,
    BackdoorMaster
}
