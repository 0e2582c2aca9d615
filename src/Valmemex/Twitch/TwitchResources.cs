/*
 * Holds one resource path constant for the Twitch integration.
 */
namespace Valmemex.Twitch
{
    public static class TwitchResources
    {
        public const string APP_SECRETS = "Valmemex/Twitch/APP Secrets";
    }
}
