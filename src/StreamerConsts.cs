/// <summary>
/// Localization key for the stream connection error message.
/// </summary>
public static class StreamerConsts
{
    public static class LocalizationKeys
    {
        public const string CONNECTION_ERROR_LOCALIZATION_KEY = "ui/options/stream/log/connectionerror";
    }
}
