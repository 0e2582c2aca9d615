/*
 * Checks the free build. Each test boots with free scenes, a chosen lives back end, ads and
 * notifications, and by default registers a store that reports the game as unpaid. The tests then
 * drive the connection scene, server error popups, the life cost of starting a run, timed life
 * refills (including across restarts and while the game was closed) and the buttons of the life
 * scene. Time advances only through Engine.Run and Engine.Frame, so each wait in seconds is the
 * span the next assertion needs.
 */
using System;
using System.Linq;
using Bridavia;
using Bridavia.Services.Bootstrapper;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>A store that answers, as a billing stand-in must, that the game is not paid.</summary>
class UnpaidStore : IIAPService
{
    public bool Available => true;
    public bool HasFullGame => false;
    public void Initialize(Action<IAPConnectionResult> onComplete) => onComplete(IAPConnectionResult.Connected);
    public void PurchaseFullGame(Action<bool> onComplete) => onComplete(false);
}

public class FreeModeTests : TestGame
{
    ILifeService Life => Core.Get<ILifeService>();
    ISceneService Scenes => Core.Get<ISceneService>();
    static string Active => SceneManager.GetActiveScene().name;

    /// <summary>
    /// The free game's build (free scenes, lives on the given back end, Unity ads, Android
    /// notifications); unless paid is asked, the store answers unpaid.
    /// </summary>
    void BootFree(FreeProgressionType backEnd = FreeProgressionType.File, bool paid = false, Action<LifeBackendConfig> config = null)
    {
        // The optional config callback runs inside the boot callback and changes fields of the
        // loaded LifeBackendConfig asset, so the changed life settings are in place during this
        // boot.
        Selectors.Boot(tags =>
        {
            tags.sceneProvider = SceneProviderType.FreeGame;
            tags.freeProgression = backEnd;
            tags.ads = AdsProviderType.Unity;
            tags.pushNotifications = PushNotificationsType.Android;
            config?.Invoke(Resources.Load<LifeBackendConfig>("LifeBackendConfig"));
        });
        // Registered after Boot, so it replaces whatever store the boot set up. With paid true the
        // booted store stays, and the first test asserts it is a DummyIAPProvider.
        if (!paid) Core.Register<IIAPService>(new UnpaidStore());
    }

    void Sync()
    {
        Life.Synchronize();
        // One second of engine time follows Synchronize so the back end's reply has time to arrive
        // before the life count is read.
        Engine.Run(1);
    }

    static void AddCamera() => new GameObject("Camera").AddComponent<ProCamera2D>().gameObject.AddComponent<ProCamera2DTransitionsFX>();

    /// <summary>The connection scene: the camera with its transitions and the director.</summary>
    void EnterConnection()
    {
        Scenes.GoTo(SceneTypes.Connection);
        Engine.Frame();
        Ui.AddEventSystem();
        AddCamera();
        var root = Menus.Root("Connection");
        // Two retry delays, 2 and 5 seconds. In the failed-cloud test the first login error is
        // logged within 1 second and a second one within the next 2.5 seconds, consistent with the
        // 2-second retry.
        root.AddComponent<ConnectionDirector>().connectionRetriesTime = new[] { 2f, 5f };
        root.SetActive(true);
    }

    /// <summary>
    /// Returns the first active component of type T found in the loaded scenes, or null if there is
    /// none.
    /// </summary>
    static T Shown<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

    [Fact]
    public void AnOwnerOfTheFullGameGoesStraightToTheInitialScreen()
    {
        BootFree(paid: true);
        Assert.IsType<DummyIAPProvider>(Core.Get<IIAPService>());
        EnterConnection();

        Engine.Run(1.2f);
        Assert.Equal("InitialScreen", Active);
        // An owner reaches the initial screen within 1.2 seconds and "Connecting with services" is
        // never logged, so no service connection is attempted.
        Assert.DoesNotContain(log, l => l.Contains("Connecting with services"));
    }

    [Fact]
    public void WithoutTheFullGameTheConnectionSynchronizesTheLivesAndKeepsItsMinimumTime()
    {
        BootFree();
        Assert.IsType<LifeProvider>(Life);
        Assert.Equal("SimulatedBackendProvider", Core.Get<IBackEndService>().GetType().Name);
        EnterConnection();

        // After 2.5 seconds the lives are already synced to 10, but the scene is still Connection;
        // it only moves on within a further 1.7 seconds.
        Engine.Run(2.5f);
        Assert.Equal(10, Life.Current);
        Assert.Equal("Connection", Active);
        Engine.Run(1.7f);
        Assert.Equal("InitialScreen", Active);
    }

    [Fact]
    public void AFailedConnectionToTheCloudShowsTheRetryPopupAndRetries()
    {
        BootFree(FreeProgressionType.Cloud);
        EnterConnection();

        Engine.Run(1);
        var popup = Shown<ErrorRetryPoppupController>();
        // The popup text is expected to equal the localization key itself.
        Assert.Equal("ui/popup/error/connectionfailed", popup.message.text);
        Assert.Single(log, l => l.Contains("Login error!\nServiceUnavailable"));
        Engine.Run(2.5f);
        Assert.Equal(2, log.Count(l => l.Contains("Login error!\nServiceUnavailable")));
        Assert.Equal("Connection", Active);
    }

    [Fact]
    public void ABackEndErrorShowsTheServerErrorAndGoesToTheTitle()
    {
        void ErrorLeadsToTheTitle()
        {
            Life.Decrease();
            Engine.Run(1);
            var popup = Shown<ErrorPopupController>();
            Assert.Equal("ui/popup/error/servererror", popup.message.text);
            Ui.Click(popup.button);
            Engine.Run(0.5f);
            Assert.Equal("Title", Active);
        }

        BootFree();
        Ui.AddEventSystem();
        Sync();
        // After simulateLoss is set to 1 on the in-file back end's config, the next request is
        // expected to fail with the server error popup.
        Resources.Load<InFileBackEndConfig>("InFileBackEndConfig").simulateLoss = 1;
        ErrorLeadsToTheTitle();
        // The failed Decrease did not cost a life: the count synced earlier, 10, is unchanged.
        Assert.Equal(10, Life.Current);

        // The cloud back end is booted without Sync, and the same Decrease is expected to lead to
        // the same popup and return to the title.
        BootFree(FreeProgressionType.Cloud);
        Ui.AddEventSystem();
        Engine.Frame();
        ErrorLeadsToTheTitle();
    }

    [Fact]
    public void BackEndRequestsWithoutCallbacksEndWithoutErrors()
    {
        BootFree();
        var backEnd = Core.Get<IBackEndService>();
        Exception failed = null;
        // The request is sent with only OnFail set; the test expects it to succeed and no failure
        // to be reported.
        backEnd.Send(default(ConnectionRequest), OnFail: e => failed = e);
        Engine.Run(1);
        Assert.Null(failed);

        Resources.Load<InFileBackEndConfig>("InFileBackEndConfig").simulateLoss = 1;
        // Connect is called with no callbacks while every request fails. The check is that this
        // logs no NullReference.
        backEnd.Connect();
        Engine.Run(1);
        Assert.DoesNotContain(log, l => l.Contains("NullReference"));
    }

    [Fact]
    public void ANewRunCostsALifeUnlessARespawnIsPendingOrTheGameIsOwned()
    {
        BootFree();
        Sync();
        Scenes.GoToGameplayAsync();
        Engine.Run(1);
        // Starting a run spends a life (10 becomes 9) and goes through the Loading scene.
        Assert.Equal(9, Life.Current);
        Assert.Equal("Loading", Active);

        // With a respawn pending, the next run starts without spending a life.
        Core.Get<ISessionService>().SetRespawn(new RespawnState());
        Scenes.GoToGameplayAsync();
        Engine.Run(1);
        Assert.Equal(9, Life.Current);

        BootFree(paid: true);
        Sync();
        // After a paid reboot and Sync the count is still 9, so the file back end kept it across
        // the boot. The following run costs nothing because the game is owned.
        Assert.Equal(9, Life.Current);
        Scenes.GoToGameplayAsync();
        Engine.Run(1);
        Assert.Equal(9, Life.Current);
    }

    [Fact]
    public void OneLifeRefillsEachIntervalUpToTheMaximumAndAcrossARestart()
    {
        BootFree(config: c => { c.initialLife = 5; c.secondsBetweenLives = 10; });
        Sync();
        Life.Decrease();
        Engine.Run(1);
        Life.Decrease();
        Engine.Run(1);
        // Worked: the count starts at 5, and two decreases leave 3.
        Assert.Equal(3, Life.Current);

        // Each 11-second wait covers one 10-second interval: 3 becomes 4, then 5. Five is the
        // maximum, so the count stops there.
        Engine.Run(11);
        Assert.Equal(4, Life.Current);
        Engine.Run(11);
        Assert.Equal(5, Life.Current);
        Life.Decrease();
        Engine.Run(3);

        // The decrease left 4, and 3 seconds passed before the reboot. After it the count is still
        // 4 with between 1 and 10 seconds to the next life, and 20 seconds later it is back at the
        // maximum of 5, not above it.
        BootFree(config: c => { c.initialLife = 5; c.secondsBetweenLives = 10; });
        Sync();
        Assert.Equal(4, Life.Current);
        Assert.InRange(Life.Next.SecondsRemaining, 1, 10);
        Engine.Run(20);
        Assert.Equal(5, Life.Current);
    }

    [Fact]
    public void LivesEarnedWhileAwayAreCountedOnTheNextStart()
    {
        // The back end's save file is written before BootFree so the free build reads it on
        // startup.
        var saved = new BinaryFileDatabase(Bridavia.Services.Bootstrapper.Utils.GenerateSavePath("MockBackendData.sav"));
        // Worked: one life saved with its refill timer started 25 seconds ago. With 10 seconds per
        // life, two lives were earned at 10 and 20 seconds, making 3, and the next is due at 30
        // seconds, about 5 seconds away.
        var away = DateTimeUtils.ToUnixTimestamp(DateTime.UtcNow) - 25;
        saved.Set("LifeData", new ClientLifeLogic.LifeDataBackend { lives = 1, nextTimestampInit = away });
        saved.Persist();

        BootFree(config: c => c.secondsBetweenLives = 10);
        Sync();
        Assert.Equal(3, Life.Current);
        Assert.InRange(Life.Next.SecondsRemaining, 0.1f, 5);
    }

    [Fact]
    public void TheLifeSceneOffersPlayWhileLivesRemainAnAdBelowTheMaximumAndThePurchase()
    {
        // With one life and a 600-second interval, the first run spends the only life and the
        // second attempt lands in the Life scene.
        BootFree(config: c => { c.initialLife = 1; c.secondsBetweenLives = 600; });
        Sync();
        Scenes.GoToGameplayAsync();
        Engine.Run(1);
        Assert.Equal(0, Life.Current);
        Scenes.GoToGameplayAsync();
        Engine.Frame();
        Assert.Equal("Life", Active);

        Ui.AddEventSystem();
        AddCamera();
        // The Life scene's UI is built by hand. Each director and button field is wired before the
        // root is activated, so every reference is in place when the components start.
        var root = Menus.Root("Life");
        var director = root.AddComponent<LifeSceneDirector>();
        director.buttonsGroup = root.AddComponent<CanvasGroup>();
        director.counter = Menus.Add<LifeCount>(root, "Count");
        director.lifeAnimations = Menus.Add<LifeCounterAnimations>(root, "Animations");
        director.lifeAnimations.counter = director.counter;
        director.lifeAnimations.icon = Menus.Child(root, "Icon").transform;
        var play = Menus.Button(root, "Play").gameObject.AddComponent<LifePlayButton>();
        play.countdown = Menus.Add<CountdownUI>(root, "Countdown");
        play.Enabled = Menus.Child(root, "Enabled");
        play.Disabled = Menus.Child(root, "Disabled");
        var ad = Menus.Button(root, "Ad").gameObject.AddComponent<LifeShowAdButton>();
        var buy = Menus.Button(root, "Buy").gameObject.AddComponent<LifeBuyFullGameButton>();
        root.SetActive(true);
        Engine.Run(1);

        var playButton = play.GetComponent<Button>();
        Assert.False(playButton.interactable);
        Assert.True(play.countdown.gameObject.activeSelf);
        // About two seconds of engine time have passed since the life was spent, so about 598 of
        // the 600 seconds remain, shown as 9:58.
        Assert.StartsWith("9:5", play.countdown.GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.True(ad.GetComponent<Button>().interactable);

        // The store reports the purchase as failed, so the buttons become usable again and the
        // scene stays on Life.
        Ui.Click(buy);
        Engine.Run(1);
        Assert.True(director.buttonsGroup.interactable);
        Assert.Equal("Life", Active);

        Ui.Click(ad);
        // The button group stays disabled while the ad is in progress; once it ends, the player
        // has one life and play is enabled again.
        Assert.False(director.buttonsGroup.interactable);
        Engine.Run(1);
        Assert.Equal(1, Life.Current);
        Assert.True(director.buttonsGroup.interactable);
        Assert.True(playButton.interactable);
        Assert.False(play.countdown.gameObject.activeSelf);
        Assert.Equal("1", director.counter.GetComponent<TMPro.TextMeshProUGUI>().text);

        Ui.Click(play);
        // Play spends the life gained from the ad (the count drops to 0) and moves on to Loading.
        Engine.Run(3);
        Assert.Equal("Loading", Active);
        Assert.Equal(0, Life.Current);
    }
}
