/*
 * Checks the prototype that runs inside the game: entering it from the gallery, its pause, title
 * menu and way back, its endings and the objects in its levels. ProtoGameplay switches the scene
 * family to the prototype, goes to gameplay and builds the camera, game manager and hero by hand.
 * It keeps the hero's collider, so Enter can stand in for the hero walking into a trigger.
 * Prototype endings are recorded through the progression service and also count toward optional
 * progression. Legacy progress in PlayerPrefs moves into the save slot when the prototype loads.
 */
using Bridavia;
using Com.LuisPedroFonseca.ProCamera2D;
using PlatformerPro;
using Proto;
using Proto.Services;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PrototypeTests : TestGame
{
    ISceneService Scenes => Core.Get<ISceneService>();
    IPrototypeService Prototype => Core.Get<IPrototypeService>();
    IProgressionService Progression => Core.Get<IProgressionService>();

    static string Shown => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Pressing and then releasing over two frames makes each call count as a new press.
    /// </summary>
    void PressPause()
    {
        ReInput.controllers.Keyboard.Press(KeyCode.Escape);
        Engine.Frame();
        ReInput.controllers.Keyboard.Release(KeyCode.Escape);
        Engine.Frame();
    }

    [Fact]
    public void TheGalleryEntersThePrototypeWhichPausesResetsAndShutsDown()
    {
        // Prototype endings kept in PlayerPrefs, which loading the prototype is expected to move
        // into the slot and delete.
        PlayerPrefs.SetInt("Anvil", 1);
        PlayerPrefs.SetInt("Treasure", 1);
        Scenes.GoToGallery(false);
        Engine.Frame();
        // Started from the gallery, the prototype first shows its loading scene and is not yet
        // marked as loaded.
        new GameObject("PlayProto").AddComponent<PlayProtoButton>().PlayProto();
        Engine.Frame();
        Assert.Equal("ProtoLoading", Shown);
        Assert.False(Prototype.Loaded);

        // The loading scene's objects are built here; after a second of loading, the prototype
        // gameplay scene is active.
        var loading = Menus.Root("Loading");
        loading.AddComponent<LoadingScreen>();
        loading.AddComponent<ProtoLoadingDirector>().image = loading.AddComponent<Image>();
        loading.SetActive(true);
        Engine.Run(1f);
        Assert.Equal("ProtoGameplay", Shown);
        Assert.True(Prototype.Loaded);
        // The legacy keys have become proto endings in the slot, and the Anvil key is gone from
        // PlayerPrefs.
        Assert.Equal(new[] { Proto.EndingTypes.Anvil, Proto.EndingTypes.Treasure }, Progression.UnlockedProtoEndings);
        Assert.False(PlayerPrefs.HasKey("Anvil"));

        var pause = Object.FindObjectOfType<Proto.PauseController>();
        var structure = pause.transform.Find("Structure").gameObject;
        PressPause();
        Assert.True(pause.Paused && structure.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        PressPause();
        // 0.2 seconds lets the pause close before checking.
        Engine.Run(.2f);
        Assert.False(pause.Paused || structure.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        var overlay = Menus.Root("Overlay");
        var touch = overlay.AddComponent<UIInput>();
        // One touch button serves as jump, action, pause and both axis directions; pressing it
        // down reaches the pause through PauseActivator.
        touch.jumpButton = touch.actionButton = touch.pauseButton = Menus.Add<UIInputButton>(overlay, "Button");
        touch.horizontalAxis = overlay.AddComponent<UIInputAxis>();
        touch.horizontalAxis.negative = touch.horizontalAxis.positive = touch.pauseButton;
        overlay.AddComponent<PauseActivator>();
        overlay.SetActive(true);
        touch.pauseButton.OnPointerDown(null);
        Engine.Frame();
        Assert.True(pause.Paused);
        // Reset closes the pause and returns to the prototype title.
        Ui.Click(structure.transform.Find("Popup/Reset").GetComponent<Button>());
        Engine.Frame();
        Assert.Equal("ProtoTitle", Shown);
        Assert.False(pause.Paused);

        // The title menu is given a ProCamera2D camera with transitions in its scene.
        new GameObject("Camera", typeof(Camera), typeof(ProCamera2D), typeof(ProCamera2DTransitionsFX));
        var title = Menus.Root("Menu");
        var menu = title.AddComponent<MainMenuOptions>();
        menu.buttonGroup = title.AddComponent<CanvasGroup>();
        menu.fader = Menus.Add<CanvasGroup>(title, "Fader");
        menu.playButton = Menus.Button(title, "Play");
        menu.exitButton = Menus.Button(title, "Exit");
        title.SetActive(true);
        Engine.Frame();
        // Escape on the title makes its buttons non-interactable, and a second escape makes them
        // interactable again.
        PressPause();
        Assert.False(menu.buttonGroup.interactable);
        PressPause();
        Assert.True(menu.buttonGroup.interactable);
        Ui.Click(menu.exitButton);
        // Exit takes about 0.6 seconds to reach the gallery, with the prototype unloaded and its
        // pause deactivated.
        Engine.Run(.6f);
        Assert.Equal("Galery", Shown);
        Assert.False(Prototype.Loaded || pause.gameObject.activeSelf);
        // Resetting while the prototype is not loaded leaves the gallery in place.
        Prototype.Reset();
        Engine.Frame();
        Assert.Equal("Galery", Shown);
    }

    [Fact]
    public void StarsLightForTheProtoEndingsUnlockedInTheSlotOrInLegacyPrefs()
    {
        // Stairs is set only in the legacy prefs, and Anvil only in the slot.
        PlayerPrefs.SetInt("Stairs", 1);
        Progression.UnlockProtoEnding(Proto.EndingTypes.Anvil);
        var stars = new GameObject("Stars");
        Image Star(Component star) { star.transform.SetParent(stars.transform); return star.GetComponent<Image>(); }
        var legacy = new[] { Star(new GameObject("1", typeof(Image)).AddComponent<global::ProgressStar>()), Star(new GameObject("2", typeof(Image)).AddComponent<global::ProgressStar>()) };
        var slot = new GameObject("Anvil", typeof(Image)).AddComponent<Proto.ProgressStar>();
        slot.ending = Proto.EndingTypes.Anvil;
        var locked = new GameObject("Stairs", typeof(Image)).AddComponent<Proto.ProgressStar>();
        locked.ending = Proto.EndingTypes.Stairs;
        foreach (var image in new[] { legacy[0], legacy[1], slot.GetComponent<Image>(), locked.GetComponent<Image>() })
            image.color = Color.black;
        // 0.6 seconds gives the stars time to update their colors from black.
        Engine.Run(.6f);

        // Of the legacy stars only the second lights. The prototype stars follow the slot, so
        // Anvil lights and Stairs stays dark despite its legacy key.
        Assert.Equal(new[] { Color.black, Color.white }, new[] { legacy[0].color, legacy[1].color });
        Assert.Equal(new[] { Color.white, Color.black }, new[] { slot.GetComponent<Image>().color, locked.GetComponent<Image>().color });
    }

    Collider2D heroCollider;

    /// <summary>The prototype's gameplay scene: its camera with transitions and shakes, the game manager and the hero.</summary>
    Hero ProtoGameplay()
    {
        Scenes.SceneFamily = SceneFamilies.Prototype;
        Scenes.GoToGameplay();
        Engine.Frame();
        var camera = new GameObject("Camera", typeof(Camera), typeof(ProCamera2D), typeof(ProCamera2DTransitionsFX), typeof(ProCamera2DShake));
        // The shake component gets one preset; the objects test expects the camera to be shaking.
        camera.GetComponent<ProCamera2DShake>().ShakePresets.Add(ScriptableObject.CreateInstance<ShakePreset>());
        new GameObject("GameManager").AddComponent<Proto.GameManager>();
        var hero = new GameObject("Hero", typeof(SpriteRenderer)).AddComponent<Hero>();
        hero.airMovement = hero.gameObject.AddComponent<AirMovement>();
        heroCollider = hero.gameObject.AddComponent<BoxCollider2D>();
        return hero;
    }

    void Enter(Component trigger) => trigger.SendMessage("OnTriggerEnter2D", heroCollider);

    [Fact]
    public void TheProtoEndingsUnlockBehindTheTransitionAndCountInOptionalProgression()
    {
        var hero = ProtoGameplay();
        // With a jump height of 2, the stairs trigger does not load an ending within 6 seconds; at
        // 0.8 the same trigger leads to the ending scene.
        hero.airMovement.maxJumpHeight = 2f;
        var stairs = new GameObject("Stairs").AddComponent<StairsEndTrigger>();
        Enter(stairs);
        Engine.Run(6f);
        Assert.Equal("ProtoGameplay", Shown);
        hero.airMovement.maxJumpHeight = .8f;
        Enter(stairs);
        Engine.Run(5.6f);
        Assert.Equal("ProtoEnding", Shown);

        hero = ProtoGameplay();
        hero.currentSkills.Add(SkillTypes.Shield);
        Enter(new GameObject("Princess").AddComponent<PrincessEndTrigger>());
        Engine.Run(1.6f);

        ProtoGameplay();
        Enter(new GameObject("Lava").AddComponent<LavaPitEndTrigger>());
        Engine.Run(6.6f);

        ProtoGameplay();
        var chest = new GameObject("Chest", typeof(SpriteRenderer)).AddComponent<TreasureChest>();
        chest.openSprite = new Sprite();
        Enter(chest);
        // The chest shows its open sprite at once, before the ending transition.
        Assert.Same(chest.openSprite, chest.GetComponent<SpriteRenderer>().sprite);
        Engine.Run(1.6f);

        Assert.Equal("ProtoEnding", Shown);
        // The four endings are kept in the order they were reached, and each adds one to optional
        // progression.
        Assert.Equal(new[] { Proto.EndingTypes.Stairs, Proto.EndingTypes.PrincessNoEquipment, Proto.EndingTypes.LavaPit, Proto.EndingTypes.Treasure }, Progression.UnlockedProtoEndings);
        Assert.Equal(4, Core.Get<IOptionalProgressionService>().ProgressValue);
        // Loading the lava pit ending also logs which ending is loading.
        Assert.Contains("Loading ending: LavaPit", log);
    }

    [Fact]
    public void ProtoObjectsAnswerHitsTheAnvilAndTheHero()
    {
        var hero = ProtoGameplay();
        var grate = new GameObject("Grate").AddComponent<Platform>();
        var button = new GameObject("Switch", typeof(BoxCollider2D)).AddComponent<Proto.Switch>();
        button.target = grate.gameObject;
        var joint = new GameObject("Joint");
        joint.transform.rotation = Quaternion.Euler(0, 0, 90);
        new GameObject("Door").AddComponent<Proto.TrapDoor>().transform.SetParent(joint.transform);
        var bush = new GameObject("Bush", typeof(BoxCollider2D)).AddComponent<Slashable>();
        bush.health = 2;
        var ground = new GameObject("Ground", typeof(BoxCollider2D)).AddComponent<FragileGround>();
        var shake = new GameObject("Shake").AddComponent<ShakeTrigger>();
        var bag = new GameObject("Bag").AddComponent<CharacterItem_Bag>();
        var rupee = new GameObject("Rupee", typeof(BoxCollider2D)).AddComponent<global::Rupee>();
        Engine.Frame();

        // Entering the switch twice is expected to leave it at half width and the grate raised to
        // a height of 2.
        Enter(button);
        Enter(button);
        // Damaging the trap door is expected to turn its joint from 90 degrees back to 0.
        joint.GetComponentInChildren<Proto.TrapDoor>().SendMessage("OnDamage", 1);
        // The bush has health 2, so one hit leaves it standing and the second removes it.
        bush.SendMessage("OnDamage", 1);
        Enter(shake);
        // The rupee touches the bag twice but is collected once and then destroyed.
        bag.SendMessage("OnTriggerEnter2D", rupee.GetComponent<Collider2D>());
        bag.SendMessage("OnTriggerEnter2D", rupee.GetComponent<Collider2D>());
        Engine.Frame();
        Assert.True(ProCamera2D.Instance.GetComponent<ProCamera2DShake>().IsShaking);
        // The fragile ground is still solid one frame later; after the 2.5 second wait it has no
        // collider and zero scale.
        Assert.True(ground.GetComponent<BoxCollider2D>().enabled);
        // The anvil skill is added before that wait.
        hero.currentSkills.Add(SkillTypes.Anvil);
        Engine.Run(2.5f);

        Assert.Equal(.5f, button.transform.localScale.x);
        Assert.Equal(2f, grate.transform.position.y, 3);
        Assert.Equal(0f, joint.transform.eulerAngles.z, 3);
        Assert.NotNull(bush);
        Assert.Equal(1, bag.currentAmount);
        Assert.True(rupee == null);
        Assert.False(ground.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(Vector3.zero, ground.transform.localScale);
        bush.SendMessage("OnDamage", 1);
        Engine.Run(.3f);
        Assert.True(bush == null);
    }

    [Fact]
    public void ProtoSignsNameTheKeysAndTalkWhileTheHeroStands()
    {
        var chat = StreamerTests.BuildChat();
        var signs = Menus.Root("Signs");
        // KeyboardInputDefiners is expected to fill the sign's {0} and {1} with key names, here Z
        // and X.
        signs.AddComponent<KeyboardInputDefiners>();
        var sign = Menus.Add<Proto.DisplayChat>(signs, "Sign");
        sign.gameObject.AddComponent<SpriteRenderer>();
        sign.textToDisplay = "Jump with {0}, act with {1}";
        signs.SetActive(true);
        Engine.Frame();
        var hero = Hero.instance.GetComponent<Collider2D>();

        // A collider that is not the hero's leaves the chat closed.
        sign.SendMessage("OnTriggerEnter2D", new GameObject("Pot", typeof(BoxCollider2D)).GetComponent<Collider2D>());
        Engine.Run(.3f);
        Assert.Equal(0f, chat.chatImage.fillAmount);
        sign.SendMessage("OnTriggerEnter2D", hero);
        Engine.Run(.3f);
        Assert.Equal("Jump with Z, act with X", chat.text.text);
        Assert.Equal(1f, chat.chatImage.fillAmount);
        // Leaving the sign empties the chat image again.
        sign.SendMessage("OnTriggerExit2D", hero);
        Engine.Run(.3f);
        Assert.Equal(0f, chat.chatImage.fillAmount);
    }
}
