/// <summary>
/// Kinds of error popup, carried in the type field of ErrorPopupData.
/// </summary>
public enum ErrorPopupType
{
	Blocking,
	WithButton,
	WithTimeout
}
