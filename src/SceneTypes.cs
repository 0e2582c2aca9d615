/// <summary>
/// Scene kinds; Undefined is zero, so an unset field reads Undefined.
/// </summary>
public enum SceneTypes
{
    Undefined,
    InitialScreen,
    Title,
    Galery,
    Loading,
    Gameplay,
    Ending,
    WhistleOfTime,
    ProtoLoading,
    Life,
    Connection
}
