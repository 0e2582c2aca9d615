// Stand-in for TwitchLib's client models (TwitchLib.Client.Models): credentials, joined channels,
// errors and chat messages. ChatMessage.Parse reads an IRC PRIVMSG line with its tags for real.
using System.Collections.Generic;

namespace TwitchLib.Client.Models
{
    public class ConnectionCredentials
    {
        public string TwitchUsername { get; }
        public string TwitchOAuth { get; }

        public ConnectionCredentials(string twitchUsername, string twitchOAuth)
        {
            TwitchUsername = twitchUsername;
            TwitchOAuth = twitchOAuth;
        }
    }

    public class JoinedChannel
    {
        public string Channel { get; }

        public JoinedChannel(string channel) { Channel = channel; }
    }

    public class ErrorEvent
    {
        public string Message;
    }

    /// <summary>
    /// Only these few fields are filled here. TwitchLib's ChatMessage also carries many other tag
    /// values, such as the display name and badges.
    /// </summary>
    public class ChatMessage
    {
        public string Username { get; private set; }
        public string ColorHex { get; private set; }
        public string Channel { get; private set; }
        public string Message { get; private set; }
        public bool IsModerator { get; private set; }
        public bool IsSubscriber { get; private set; }
        public int Bits { get; private set; }
        public EmoteSet.EmoteSet EmoteSet { get; private set; }

        /// <summary>
        /// Reads "[@tags ]:user!user@host PRIVMSG #channel :text"; tags are key=value pairs split by ';'.
        /// </summary>
        internal static ChatMessage Parse(string line)
        {
            var tags = new Dictionary<string, string>();
            if (line.StartsWith("@"))
            {
                int space = line.IndexOf(' ');
                foreach (var pair in line.Substring(1, space - 1).Split(';'))
                {
                    int equals = pair.IndexOf('=');
                    if (equals > 0) tags[pair.Substring(0, equals)] = pair.Substring(equals + 1);
                }
                line = line.Substring(space + 1);
            }
            string prefix = line.Substring(1, line.IndexOf(' ') - 1);
            int textStart = line.IndexOf(" :");
            string[] command = line.Substring(0, textStart).Split(' ');
            string text = line.Substring(textStart + 2);
            tags.TryGetValue("bits", out string bits);
            tags.TryGetValue("color", out string color);
            tags.TryGetValue("emotes", out string emotes);
            return new ChatMessage
            {
                Username = prefix.Split('!')[0],
                ColorHex = color ?? "",
                Channel = command[2].TrimStart('#').ToLower(),
                Message = text,
                IsModerator = tags.TryGetValue("mod", out string mod) && mod == "1",
                IsSubscriber = tags.TryGetValue("subscriber", out string subscriber) && subscriber == "1",
                Bits = string.IsNullOrEmpty(bits) ? 0 : int.Parse(bits),
                EmoteSet = new EmoteSet.EmoteSet(emotes, text)
            };
        }
    }
}
