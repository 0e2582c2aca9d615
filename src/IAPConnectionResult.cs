/// <summary>
/// Outcomes of an in-app purchase connection, as handed to the callback of IIAPService.Initialize.
/// </summary>
public enum IAPConnectionResult
{
    Connected,
    Timeout,
    Error
}
