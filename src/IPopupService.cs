/// <summary>
/// Contract for showing an error popup from its data.
/// </summary>
public interface IPopupService
{
	void Error( ErrorPopupData data );
}
