/// <summary>
/// Payload with the sender's username and the number of bits used.
/// </summary>
public struct E_OnBitsReceived
{
    public string username;
    public int bitsUsed;
}
