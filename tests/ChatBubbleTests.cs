/*
 * Drives the chat manager's balloon directly. Each test displays or hides chat data whose speaker
 * is a plain object with a SpriteRenderer, advances the engine, and reads the balloon. Shown means
 * the image is fully filled and the text matches; Hidden means the fill is 0 and the pointer line
 * renderer is off. The chat comes from StreamerTests.BuildChat, once per test instance.
 */
using System.Collections.Generic;
using Bridavia;
using I2.Loc;
using UnityEngine;
using Xunit;

public class ChatBubbleTests : TestGame
{
    readonly ChatManager chat;

    public ChatBubbleTests() { chat = StreamerTests.BuildChat(); }

    bool Shown(string text) => chat.chatImage.fillAmount == 1f && chat.text.text == text;
    bool Hidden => chat.chatImage.fillAmount == 0f && !chat.lineRenderer.enabled;

    static GameObject Speaker(string name) => new GameObject(name, typeof(SpriteRenderer));

    [Fact]
    public void TheBalloonShowsByImportanceAndHidesAfterItsReadingTime()
    {
        // Timed NPC line with its reading-time arguments as given; the test expects it hidden by
        // 2.6 s after it was sent.
        var npc = new LinearCalulatedTimeReadingChatData(Speaker("npc"), "Hello there", 1f, 0.1f, true, ChatImportances.NPC);
        ChatManager.DisplayMessage(npc);
        Engine.Run(0.3f);
        // A sign message sent while the NPC line is up does not replace it: 0.3 s later the NPC
        // text still shows.
        ChatManager.DisplayMessage(new WithoutTimeReadingChatData(Speaker("sign"), "Keep out"));
        Engine.Run(0.3f);
        Assert.True(Shown("Hello there"));
        Engine.Run(2f);
        Assert.True(Hidden);

        // Without a reading time, the sign is still shown after 5 s and hides only after
        // HideMessage.
        var sign = new WithoutTimeReadingChatData(Speaker("sign"), "Keep out");
        ChatManager.DisplayMessage(sign);
        Engine.Run(5f);
        Assert.True(Shown("Keep out"));
        ChatManager.HideMessage(sign);
        Engine.Run(0.2f);
        Assert.True(Hidden);

        // A 2 s TimedChatData ignores an early HideMessage. It is still shown at 1 s and hidden by
        // 2.5 s.
        var timed = new TimedChatData(Speaker("guard"), 2f, "Halt");
        ChatManager.DisplayMessage(timed);
        Engine.Run(0.5f);
        ChatManager.HideMessage(timed);
        Engine.Run(0.5f);
        Assert.True(Shown("Halt"));
        Engine.Run(1.5f);
        Assert.True(Hidden);
    }

    [Fact]
    public void ABackdoorMasterLineReplacesAShowingSignpostAndHidesAfterItsOwnReadingTime()
    {
        ChatManager.DisplayMessage(new LinearCalulatedTimeReadingChatData(Speaker("sign"), "Keep out", 1f, 0f, false, ChatImportances.Signpost));
        Engine.Run(0.3f);
        // The BackdoorMaster line replaces the showing signpost. It is still up 1.4 s after it was
        // sent and hidden by 1.8 s.
        ChatManager.DisplayMessage(new LinearCalulatedTimeReadingChatData(Speaker("master"), "Psst", 1.5f, 0f, true, ChatImportances.BackdoorMaster));
        Engine.Run(0.3f);
        Assert.True(Shown("Psst"));
        Engine.Run(1.1f);
        Assert.True(Shown("Psst"));
        Engine.Run(0.4f);
        Assert.True(Hidden);
    }

    [Fact]
    public void AShownBalloonFollowsALanguageChange()
    {
        var apply = new WithoutTimeReadingChatData(Speaker("npc"), new LocalizedString("ui/options/apply"), false);
        ChatManager.DisplayMessage(apply);
        Engine.Run(0.3f);
        Assert.Equal("Apply", chat.text.text);

        // Switching the language re-renders the shown balloon immediately, with no frame run in
        // between.
        Core.Get<ILocalizationService>().CurrentLanguage = "es";
        Assert.Equal("Aplicar", chat.text.text);
        ChatManager.DisplayMessage(apply);
        Engine.Run(0.3f);
        Assert.True(Shown("Aplicar"));
    }

    [Fact]
    public void AChatZoneShowsItsBalloonWhenTheHeroEntersAndItsRequirementsHold()
    {
        var hero = Hero.instance.GetComponent<Collider2D>();
        var zone = new GameObject("Zone").AddComponent<DisplayChat>();
        zone.speaker = Speaker("npc");
        zone.useString = true;
        zone.textToDisplay = "Welcome";
        zone.chatRequirements = new List<ITriggerRequirement> { new EndingRequirement { ending = EndingTypes.PickupAnvil } };

        // The zone requires the PickupAnvil ending, which is still locked, so entering shows
        // nothing.
        zone.SendMessage("OnTriggerEnter2D", hero);
        Engine.Run(0.3f);
        Assert.True(Hidden);

        Core.Get<IProgressionService>().UnlockEnding(EndingTypes.PickupAnvil);
        // Once the ending is unlocked, the zone shows on every entry and hides on every exit; two
        // rounds prove the behaviour repeats.
        for (int i = 0; i < 2; i++)
        {
            zone.SendMessage("OnTriggerEnter2D", hero);
            Engine.Run(0.3f);
            Assert.True(Shown("Welcome"));
            zone.SendMessage("OnTriggerExit2D", hero);
            Engine.Run(0.3f);
            Assert.True(Hidden);
        }

        var once = new GameObject("Once").AddComponent<DisplayChat>();
        once.speaker = zone.speaker;
        once.useString = once.playOnce = true;
        once.textToDisplay = "Only once";
        // A playOnce zone shows only on the first entry. On the second round the balloon stays
        // hidden.
        for (int i = 0; i < 2; i++)
        {
            once.SendMessage("OnTriggerEnter2D", hero);
            Engine.Run(0.3f);
            Assert.Equal(i == 0, Shown("Only once"));
            Engine.Run(3f);
            Assert.True(Hidden);
            once.SendMessage("OnTriggerExit2D", hero);
        }

        // The Proto variant is given only a text, on an object that carries its own
        // SpriteRenderer.
        var proto = new GameObject("Proto", typeof(SpriteRenderer)).AddComponent<Proto.DisplayChat>();
        proto.textToDisplay = "Proto hello";
        proto.SendMessage("OnTriggerEnter2D", hero);
        Engine.Run(0.3f);
        Assert.True(Shown("Proto hello"));
    }
}
