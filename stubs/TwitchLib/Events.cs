// Stand-in for TwitchLib's client event arguments (TwitchLib.Client.Events): plain data holders.
using TwitchLib.Client.Models;

namespace TwitchLib.Client.Events
{
    public class OnConnectedArgs : System.EventArgs
    {
        public string BotUsername;
    }

    public class OnConnectionErrorArgs : System.EventArgs
    {
        public string BotUsername;
        public ErrorEvent Error;
    }

    public class OnMessageReceivedArgs : System.EventArgs
    {
        public ChatMessage ChatMessage;
    }
}
