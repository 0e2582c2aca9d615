/*
 * Checks the localization parameters service that holds character names. A chosen hero name is
 * kept per save slot, survives a persist and boot, and is substituted into localized strings
 * through the hero parameter. A default name follows the current language, but a chosen one does
 * not.
 */
using Bridavia;
using Xunit;

public class CharacterNameTests : TestGame
{
    ILocalizationParametersService Names => Core.Get<ILocalizationParametersService>();
    ISaveSlotService Slots => Core.Get<ISaveSlotService>();
    /// <summary>
    /// The default intro line embeds the hero parameter; in English it reads as the name followed
    /// by "woke up late."
    /// </summary>
    string Intro => Core.Get<ILocalizationService>().GetLocalizedString("ui/defaultinitialtexts/default0");

    [Fact]
    public void RenamingTheHeroInOneSlotLeavesTheOtherSlotsName()
    {
        Slots.CurrentSlot = 1;
        Names[LocalizationParameterKeys.hero] = "Bob";
        Assert.Equal("Bob woke up late.", Intro);

        Slots.CurrentSlot = 2;
        // Slot 2 never had a name chosen, so it still shows the default hero name.
        Assert.Equal("Lonk", Names[LocalizationParameterKeys.hero]);
        Assert.Equal("Lonk woke up late.", Intro);

        // Persisting the databases before Boot is what lets slot 1's chosen name be read back
        // after the restart.
        DatabaseUtils.PersistAllDatabases();
        Boot();
        Slots.CurrentSlot = 1;
        Assert.Equal("Bob", Names[LocalizationParameterKeys.hero]);
        // An undefined key yields the error text "PARAM ERROR" and does not throw.
        Assert.Equal("PARAM ERROR", Names[LocalizationParameterKeys.Undefined]);
    }

    [Fact]
    public void ADefaultNameFollowsTheLanguageButAChosenOneDoesNot()
    {
        Names[LocalizationParameterKeys.villain] = "Bob";
        int changes = 0;
        Names.onParametersChanged += () => changes++;

        Core.Get<ILocalizationService>().CurrentLanguage = "es";

        Assert.Equal("Princesa", Names[LocalizationParameterKeys.princess]);
        Assert.Equal("Bob", Names[LocalizationParameterKeys.villain]);
        // The language change raised onParametersChanged exactly once.
        Assert.Equal(1, changes);
    }
}
