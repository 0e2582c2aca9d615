using System;

/// <summary>
/// The request a back end answers to open the connection; it carries no data.
/// </summary>
[Serializable]
public struct ConnectionRequest
{
}
