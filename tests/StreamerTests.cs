/*
 * Drives the streamer integration end to end with raw chat-server lines fed to the client by Say.
 * Listeners registered on the streamer service collect the parsed messages, and the options
 * screen's Stream tab is operated through its widgets. The tests cover joining, switching and
 * leaving a channel, keeping that state across a restart, and failing to connect. They also cover
 * parsing tags into subscriber, moderator, colour, emote and bits data, the join list with its
 * raffle modes, and the chat hero's lines in the speech balloon with emote sprites.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bridavia;
using Com.LuisPedroFonseca.ProCamera2D;
using TMPro;
using TwitchLib.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StreamerTests : TestGame
{
    IStreamerService Streamer => Core.Get<IStreamerService>();
    OptionsController View => Object.FindObjectsOfType<OptionsController>(true).Single();
    /// <summary>
    /// Widgets are found by path under the Stream panel, so renaming a child in that hierarchy
    /// breaks these helpers.
    /// </summary>
    T Widget<T>(string name) => View.transform.Find("Panel/StreamContent/" + name).GetComponent<T>();

    /// <summary>The chat server sends a viewer's line to the clients in the channel.</summary>
    public static void Say(string channel, string user, string text, string tags = null) =>
        Client.Deliver((tags == null ? "" : "@" + tags + " ") + $":{user}!{user}@{user}.tmi.twitch.tv PRIVMSG #{channel} :{text}");

    /// <summary>
    /// Every parsed chat message after registration is appended to the returned list, so call this
    /// before Say to capture a line.
    /// </summary>
    List<StreamChatMessage> Listen()
    {
        var heard = new List<StreamChatMessage>();
        Streamer.AddChatListener(heard.Add);
        return heard;
    }

    /// <summary>
    /// An event system must exist and a frame must pass before DisplayOptions. The half second
    /// gives the screen time to show before the tab is selected.
    /// </summary>
    void OpenStreamTab()
    {
        Ui.AddEventSystem();
        Engine.Frame();
        Core.Get<IOptionsService>().DisplayOptions();
        Engine.Run(0.5f);
        Ui.Select(View.transform.Find("Panel/Tabs/Stream"));
    }

    /// <summary>
    /// Commits a channel name as a player would: select the field, set its text, then move
    /// selection to the mode toggle.
    /// </summary>
    void TypeChannel(string text)
    {
        Ui.Select(Widget<TMP_InputField>("Channel"));
        Widget<TMP_InputField>("Channel").text = text;
        Ui.Select(Widget<OptionSelectable>("StreamerMode"));
    }

    [Fact]
    public void TheStreamTabConnectsJoinsSwitchesAndLeavesTheChannel()
    {
        var connections = new List<bool>();
        Events.Subscribe<E_StreamerModeConnection>(new GameObject("listener"), e => connections.Add(e.connected));
        var heard = Listen();
        OpenStreamTab();

        // Stepping the mode toggle by 1 turns streamer mode on, and by -1 turns it off.
        Ui.Step(Widget<OptionSelectable>("StreamerMode"), 1);
        // A full channel address in mixed case must resolve to the lowercase name, since the next
        // line, sent on mychannel, is expected to be heard.
        TypeChannel("https://www.twitch.tv/MyChannel");
        Say("mychannel", "viewer", "hi");
        // After switching to other, a line on the old channel is not heard and a line on the new
        // one is.
        TypeChannel("other");
        Say("mychannel", "viewer", "lost");
        Say("other", "viewer", "hello");
        // Turning the mode off drops gone. Turning it back on rejoins other without retyping, so
        // back is heard.
        Ui.Step(Widget<OptionSelectable>("StreamerMode"), -1);
        Say("other", "viewer", "gone");
        Ui.Step(Widget<OptionSelectable>("StreamerMode"), 1);
        Say("other", "viewer", "back");

        Assert.Equal(new[] { "hi", "hello", "back" }, heard.Select(m => m.message));
        // Only the toggles raise connection events (on, off, on); the channel switch adds none.
        Assert.Equal(new[] { true, false, true }, connections);
        Assert.True(Widget<OptionInputParam>("Channel").gameObject.activeSelf);
        Assert.DoesNotContain(log, line => line.Contains("is not registered"));

        // After persisting and rebooting, a fresh listener hears a line on other with no UI steps,
        // so both the channel and the enabled state must survive the restart.
        DatabaseUtils.PersistAllDatabases();
        Boot();
        heard = Listen();
        Say("other", "viewer", "after restart");
        Assert.Equal("after restart", heard.Single().message);
    }

    [Fact]
    public void AConnectionErrorTurnsStreamerModeOffAndShowsTheError()
    {
        var errors = new List<E_StreamerModeError>();
        Events.Subscribe<E_StreamerModeError>(new GameObject("listener"), errors.Add);
        // With the server unreachable, enabling fails. The mode reverts to off, exactly one error
        // event carries the connection-error key, the log widget shows the message and the channel
        // field stays hidden.
        Client.ServerReachable = false;
        OpenStreamTab();

        Ui.Step(Widget<OptionSelectable>("StreamerMode"), 1);

        Assert.False(Streamer.enabled);
        Assert.Equal(StreamerConsts.LocalizationKeys.CONNECTION_ERROR_LOCALIZATION_KEY, errors.Single().localizedMessageKey);
        Assert.Equal("Could not connect to the chat.", Widget<TextMeshProUGUI>("Log").text);
        Assert.False(Widget<OptionInputParam>("Channel").gameObject.activeSelf);
    }

    [Fact]
    public void ChatReachesEveryListenerAndBitsAreRaised()
    {
        var bits = new List<E_OnBitsReceived>();
        Events.Subscribe<E_OnBitsReceived>(new GameObject("listener"), bits.Add);
        // Setting the channel and enabling directly on the service skips the options UI.
        Streamer.channelName = "chan";
        Streamer.enabled = true;
        var first = Listen();
        var second = Listen();

        // The tags use the chat server's key=value; format. bits=100 must raise one bits event,
        // emotes=25:0-4 marks characters 0 to 4 (the word Kappa) as emote 25, and mod and
        // subscriber set the message's flags.
        Say("chan", "fan", "Kappa cheer100", "bits=100;color=#FF0000;emotes=25:0-4;mod=1;subscriber=1");
        Say("chan", "quiet", "hello");

        var message = Assert.Single(first, m => m.userName == "fan");
        // Both listeners must receive the same messages in the same order.
        Assert.Equal(first.Select(m => m.userName), second.Select(m => m.userName));
        Assert.True(message.isSubscriber && message.isMod);
        Assert.Equal("#FF0000", message.userNameColor);
        Assert.Equal(("Kappa", 25, 0, 4), (message.emoteData[0].name, message.emoteData[0].id, message.emoteData[0].startIndex, message.emoteData[0].endIndex));
        Assert.Equal(("fan", 100), (bits.Single().username, bits.Single().bitsUsed));
    }

    /// <summary>The objects a scene holds for chat bubbles: the camera, the balloon and the hero.</summary>
    public static ChatManager BuildChat()
    {
        // The balloon stays inactive until every reference is assigned, so ChatManager's Awake and
        // OnEnable run with the wired fields.
        new GameObject("Camera", typeof(Camera), typeof(ProCamera2D));
        var balloon = new GameObject("Chat");
        balloon.SetActive(false);
        var chat = balloon.AddComponent<ChatManager>();
        chat.lineRenderer = new GameObject("Line").AddComponent<LineRenderer>();
        chat.lineRendererBack = new GameObject("LineBack").AddComponent<LineRenderer>();
        chat.chatImage = new GameObject("Image").AddComponent<Image>();
        chat.chatPortrait = new GameObject("Portrait").AddComponent<Image>();
        chat.text = new GameObject("Text").AddComponent<TextMeshProUGUI>();
        chat.emoteText = new GameObject("EmoteText").AddComponent<TwitchEmoteText>();
        chat.baloonLineInit = balloon.transform;
        balloon.SetActive(true);
        new GameObject("Hero", typeof(Collider2D), typeof(SpriteRenderer), typeof(Hero));
        // One frame lets the new objects run Start before a test uses the chat.
        Engine.Frame();
        return chat;
    }

    [Fact]
    public void ViewersWhoJoinAreListedAndEachRaffleModePicksTheChatHero()
    {
        var listed = new List<string[]>();
        Events.Subscribe<E_UpdateJoinedHeroes>(new GameObject("listener"), e => listed.Add(e.joinedHeroes));
        Streamer.channelName = "chan";
        Streamer.enabled = true;
        // Only subscribers may join, and the join list is kept across raffles while persistentJoin
        // is on.
        Streamer.allowOnlySuscribers = true;
        Streamer.persistentJoin = true;
        var panel = new GameObject("Alerts").AddComponent<AlertUI>();
        var lists = new GameObject("Lists");
        // The list object stays inactive while its counter and participant text fields are set by
        // name.
        lists.SetActive(false);
        var standard = lists.AddComponent<StandardHeroList>();
        var count = new GameObject("Count").AddComponent<TextMeshProUGUI>();
        var names = new GameObject("Names").AddComponent<TextMeshProUGUI>();
        Ui.Set(standard, "counter", count);
        Ui.Set(standard, "participantsText", names);
        lists.SetActive(true);

        // bob is rejected as a non-subscriber and ann's second join is ignored, leaving count 2
        // and the names ann, cid.
        Say("chan", "ann", "!join", "subscriber=1");
        Say("chan", "bob", "!join", "subscriber=0");
        Say("chan", "cid", "!join", "subscriber=1");
        Say("chan", "ann", "!join", "subscriber=1");
        Assert.Equal(("2", "ann, cid"), (count.text, names.text));

        // First mode picks the earliest joiner, hides the lists and wraps the winner in a colour
        // tag in the joined list. The next raffle skips ann and picks cid, until heroRepeat lets
        // ann win again.
        Streamer.RaffleMode = RaffleMode.First;
        panel.Raffle();
        Assert.Equal("ann", Streamer.chatHero);
        Assert.False(lists.activeSelf);
        Assert.Equal("<color=#000000>ann</color>", listed.Last()[0]);
        panel.Raffle();
        Assert.Equal("cid", Streamer.chatHero);

        Streamer.heroRepeat = true;
        panel.Raffle();
        Assert.Equal("ann", Streamer.chatHero);

        // Currency mode picks the viewer who cheered the most: eve's 80 bits beat dee's 50.
        Streamer.RaffleMode = RaffleMode.Currency;
        Say("chan", "dee", "cheer50", "bits=50");
        Say("chan", "eve", "cheer80", "bits=80");
        panel.Raffle();
        Assert.Equal("eve", Streamer.chatHero);

        // Random mode picks one of the joiners, and with persistentJoin off the joined list is
        // emptied afterwards.
        Streamer.RaffleMode = RaffleMode.Random;
        Streamer.persistentJoin = false;
        panel.Raffle();
        Assert.Contains(Streamer.chatHero, new[] { "ann", "cid" });
        Assert.Empty(listed.Last());
    }

    [Fact]
    public void TheChatHerosMessagesAreSaidByTheHeroWithTheirEmotes()
    {
        // Emote images are loaded through the ImageUrlFormat pattern. Pointing it at the data
        // folder and writing 25.png gives emote 25 an image, while emote 99 has none.
        TwitchLib.Client.Models.EmoteSet.Emote.ImageUrlFormat = Path.Combine(dataPath, "{0}.png");
        Directory.CreateDirectory(dataPath);
        File.WriteAllBytes(Path.Combine(dataPath, "25.png"), new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
        var emoteAssets = new GameObject("Emotes");
        emoteAssets.SetActive(false);
        Ui.Set(emoteAssets.AddComponent<EmoteSpriteAssetCatcher>(), "emoteSpriteAssetBase", ScriptableObject.CreateInstance<TMP_SpriteAsset>());
        emoteAssets.SetActive(true);
        var chat = BuildChat();
        Streamer.channelName = "chan";
        Streamer.enabled = true;
        Streamer.chatHero = "star";
        new GameObject("Alerts").AddComponent<AlertUI>();

        // Only emote 25 becomes a sprite tag. Keepo, emote 99, stays plain text because no image
        // exists for it.
        Say("chan", "star", "Kappa hi Keepo", "emotes=25:0-4/99:9-13");
        Engine.Run(0.3f);
        var shown = chat.emoteText.GetComponent<TextMeshProUGUI>();

        Assert.Equal("<sprite=\"25\" index=0> hi Keepo", shown.text);
        // While the message has emotes, the emote text object replaces the plain text object, and
        // the balloon image is fully filled.
        Assert.True(chat.emoteText.gameObject.activeSelf && !chat.text.gameObject.activeSelf);
        Assert.Equal(1f, chat.chatImage.fillAmount);
        // The wait is 1 s plus 0.15 s for each of the 14 characters of Kappa hi Keepo, after which
        // the balloon fill is back to 0.
        Engine.Run(1f + 0.15f * 14);
        Assert.Equal(0f, chat.chatImage.fillAmount);
    }
}
