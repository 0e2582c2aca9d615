using System;

/// <summary>
/// The colour look-up data of a palette; the default palette uses an empty one.
/// </summary>
[Serializable]
public class LutInfo
{
}
