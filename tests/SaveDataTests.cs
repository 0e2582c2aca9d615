/*
 * Checks how slot values reach the save file on disk and come back after Boot. A value reaches the
 * next start only once every database is persisted. An unreadable main file gives way to the
 * backup copy, and an unreadable backup is renamed while the store starts empty. A persist with no
 * changes must leave the file untouched. A database built with the overlay flag shows the save
 * icon while it writes and fades it out a few seconds later, or writes at once when there is no
 * icon controller.
 */
using System.IO;
using Bridavia;
using UnityEngine;
using Xunit;

public class SaveDataTests : TestGame
{
    /// <summary>
    /// The tests write these two files directly to make them empty or unreadable before Boot.
    /// </summary>
    string MainFile => Path.Combine(dataPath, "Save.sav");
    string BackupFile => Path.Combine(dataPath, "Backup", "old_Save.sav");
    ISaveSlotService Slots => Core.Get<ISaveSlotService>();

    /// <summary>
    /// Every save in these tests uses slot 2, and the persist call is what puts the value on disk.
    /// </summary>
    void SaveAndPersist(string key, string value)
    {
        Slots.Save(2, key, value);
        DatabaseUtils.PersistAllDatabases();
    }

    [Fact]
    public void PersistedSlotValuesAreReadByTheNextStart()
    {
        SaveAndPersist("heroName", "Tim");
        // Saved but never persisted, so after Boot the load below is expected to return its
        // default of "none".
        Slots.Save(2, "notPersisted", "lost");

        Boot();

        Assert.Equal("Tim", Value(Slots.Load(2, "heroName", "")));
        Assert.Equal("none", Value(Slots.Load(2, "notPersisted", "none")));
        Assert.True(File.Exists(MainFile));
    }

    [Fact]
    public void AnEmptyOrCorruptMainFileFallsBackToTheBackup()
    {
        // Two persists leave the backup holding "first" while the main file holds "second", and
        // the fallback is expected to bring back the earlier value.
        SaveAndPersist("heroName", "first");
        SaveAndPersist("heroName", "second");

        File.WriteAllText(MainFile, "");
        Boot();
        Assert.Equal("first", Value(Slots.Load(2, "heroName", "")));

        // Text that is not a save is expected to fall back the same way an empty file does.
        File.WriteAllText(MainFile, "not a save");
        Boot();
        Assert.Equal("first", Value(Slots.Load(2, "heroName", "")));
    }

    [Fact]
    public void ACorruptBackupIsSetAsideAndTheStoreStartsEmpty()
    {
        SaveAndPersist("heroName", "first");
        SaveAndPersist("heroName", "second");
        File.WriteAllText(MainFile, "bad");
        // With both files unreadable nothing is restored, and the backup is expected to stay on
        // disk with "_corrupted" added to its name.
        File.WriteAllText(BackupFile, "bad too");

        Boot();

        Assert.Equal("", Value(Slots.Load(2, "heroName", "")));
        Assert.True(File.Exists(BackupFile + "_corrupted"));
    }

    [Fact]
    public void TextOutsideAsciiSurvivesTheFirstSave()
    {
        SaveAndPersist("heroName", "Señor Ñandú");

        Boot();

        Assert.Equal("Señor Ñandú", Value(Slots.Load(2, "heroName", "")));
    }

    [Fact]
    public void PersistWritesOnlyWhenSomethingChanged()
    {
        SaveAndPersist("heroName", "Tim");
        var written = File.GetLastWriteTimeUtc(MainFile);
        // The file is set one hour back, so any rewrite by the persist below would change its time
        // away from the earlier value.
        File.SetLastWriteTimeUtc(MainFile, written.AddHours(-1));

        DatabaseUtils.PersistAllDatabases();

        Assert.Equal(written.AddHours(-1), File.GetLastWriteTimeUtc(MainFile));
    }

    [Fact]
    public void TheOverlayShowsTheSaveIconWhileSaving()
    {
        // The controller is added after the canvas group, tween and animator it works with, and
        // one frame runs so that it can start.
        var icon = new GameObject("SaveInProgress");
        icon.AddComponent<CanvasGroup>();
        var fade = icon.AddComponent<DG.Tweening.DOTweenAnimation>();
        var animator = icon.AddComponent<Animator>();
        icon.AddComponent<SaveInProgressController>();
        Engine.Frame();
        var path = Path.Combine(dataPath, "Overlay.sav");
        var database = new BinaryFileDatabase(path, usesOverlay: true);

        database.Set("coins", 5);
        database.Persist();

        // Straight after Persist the animator is in the saving state and the fade has not reversed
        // yet, but a fresh database on the same path already reads the value.
        Assert.Equal("MinionEatingPizza", animator.CurrentState);
        Assert.False(fade.PlayedBackwards);
        Assert.Equal(5, Value(new BinaryFileDatabase(path).Load("coins", 0)));
        // Within 3.1 seconds the fade is expected to have played backwards, hiding the icon.
        Engine.Run(3.1f);
        Assert.True(fade.PlayedBackwards);
    }

    [Fact]
    public void TheOverlaySavesAtOnceWithNoSaveIcon()
    {
        // Setting the controller's private static instance to null leaves no icon to wait for, so
        // Persist must write at once.
        typeof(SaveInProgressController).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        var path = Path.Combine(dataPath, "Overlay.sav");
        var database = new BinaryFileDatabase(path, usesOverlay: true);

        database.Set("coins", 5);
        database.Persist();

        Assert.Equal(5, Value(new BinaryFileDatabase(path).Load("coins", 0)));
    }
}
