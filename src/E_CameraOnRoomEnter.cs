/// <summary>
/// Payload naming an entered room by numeric id and by name.
/// </summary>
public struct E_CameraOnRoomEnter
{
    public int id;
    public string name;
}
