using System;

/// <summary>
/// A serializable options record stored in the database.
/// </summary>
[Serializable]
public class OptionData
{
}
