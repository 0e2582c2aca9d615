/// <summary>
/// Two log targets; Unity, value zero, is the unset default.
/// </summary>
public enum LogProviderType
{
	Unity, InFile
}
