using System;
using TwitchLib.Client.Events;
using TwitchLib.Client.Models;
using TwitchLib.Unity;

namespace Valmemex.Twitch
{
    /// <summary>
    /// The streamer mode's chat bot: a Twitch chat client that logs in with the account in
    /// TwitchSecrets. A failed connection is reported through onIntegrationError.
    /// </summary>
    public class TwitchBot
    {
        public readonly Client client = new Client();

        public event Action<Exception> onIntegrationError;

        public TwitchBot()
        {
            client.OnConnectionError += OnConnectionError;
        }

        public void Connect()
        {
            try
            {
                client.Initialize(new ConnectionCredentials(TwitchSecrets.userName, TwitchSecrets.accessToken));
                client.Connect();
            }
            catch (Exception e)
            {
                onIntegrationError?.Invoke(e);
            }
        }

        private void OnConnectionError(object sender, OnConnectionErrorArgs e)
        {
            onIntegrationError?.Invoke(new Exception(e.Error.Message));
        }
    }
}
