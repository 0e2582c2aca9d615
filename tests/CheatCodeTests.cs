/*
 * Checks that CheatCodes matches typed letters against its code table. Each letter is pressed on
 * the keyboard for one frame, and a match runs the mapped action, which unlocks all character
 * customization. The visible effect is that the hero name option, deactivated at the start,
 * becomes active again. The buffer capacity of 8 and the table are set while the object is
 * inactive, so both are in place when it activates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bridavia;
using Rewired;
using UnityEngine;
using Xunit;

public class CheatCodeTests : TestGame
{
    [Fact]
    public void TypingACodesLettersRunsItsAction()
    {
        Engine.Frame();
        var heroName = UnityEngine.Object.FindObjectsOfType<OptionInputParam>(true).Single(p => p.name == "HeroName").gameObject;
        heroName.SetActive(false);
        var cheats = new GameObject("Cheats");
        cheats.SetActive(false);
        var codes = cheats.AddComponent<CheatCodes>();
        Ui.Set(codes, "maxBufferCapacity", 8);
        Ui.Set(codes, "cheatCodes", new Dictionary<string, Action> { ["NAMES"] = Core.Get<IOptionsService>().UnlockAllCharacterCustomization });
        cheats.SetActive(true);

        // A stray X before the code and a minus inside it mean NAMES is never typed as one run of
        // letters, so the action does not fire.
        foreach (char letter in "XNAM-ES")
        {
            var key = letter == '-' ? KeyCode.Minus : (KeyCode)Enum.Parse(typeof(KeyCode), letter.ToString());
            ReInput.controllers.Keyboard.Press(key);
            Engine.Frame();
            ReInput.controllers.Keyboard.Release(key);
        }
        Assert.False(heroName.activeSelf);

        foreach (char letter in "NAMES")
        {
            var key = (KeyCode)Enum.Parse(typeof(KeyCode), letter.ToString());
            ReInput.controllers.Keyboard.Press(key);
            Engine.Frame();
            ReInput.controllers.Keyboard.Release(key);
        }

        Assert.True(heroName.activeSelf);
        // The activation is logged exactly once.
        Assert.Single(log, line => line == "Cheat Code NAMES activated!!");
        // The apply event given the lower-case code runs the same action, and the log line now
        // appears twice.
        Events.Trigger(new CheatCodes.Messages.E_ApplyCheatCode { cheatCode = "names" });
        Assert.Equal(2, log.Count(line => line == "Cheat Code NAMES activated!!"));
    }
}
