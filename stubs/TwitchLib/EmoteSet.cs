// Stand-in for TwitchLib's emote set (TwitchLib.Client.Models.EmoteSet): the emotes of a chat
// message, read from its "emotes" tag ("id:start-end,start-end/id:start-end"), in the tag's order.
// An emote's image address is built from the stand-in-only ImageUrlFormat ({0} = emote id).
using System.Collections.Generic;

namespace TwitchLib.Client.Models.EmoteSet
{
    public class EmoteSet
    {
        public List<Emote> Emotes { get; } = new List<Emote>();

        public EmoteSet(string emotesTag, string message)
        {
            if (string.IsNullOrEmpty(emotesTag)) return;
            foreach (var emote in emotesTag.Split('/'))
            {
                var parts = emote.Split(':');
                foreach (var range in parts[1].Split(','))
                {
                    var bounds = range.Split('-');
                    int start = int.Parse(bounds[0]), end = int.Parse(bounds[1]);
                    Emotes.Add(new Emote(int.Parse(parts[0]), message.Substring(start, end - start + 1), start, end));
                }
            }
        }
    }

    public class Emote
    {
        /// <summary>Stand-in only: where emote images are fetched from; {0} is the emote id.</summary>
        public const string DefaultImageUrlFormat = "https://emotes.invalid/{0}.png";
        public static string ImageUrlFormat = DefaultImageUrlFormat;

        public int Id { get; }
        public string Name { get; }
        public int StartIndex { get; }
        public int EndIndex { get; }
        public string ImageUrl { get; }

        public Emote(int id, string name, int startIndex, int endIndex)
        {
            Id = id;
            Name = name;
            StartIndex = startIndex;
            EndIndex = endIndex;
            ImageUrl = string.Format(ImageUrlFormat, id);
        }
    }
}
