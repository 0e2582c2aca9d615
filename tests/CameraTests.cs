/*
 * Checks the camera behaviour in the scene that CameraSceneTest builds: shakes and transitions
 * with their callbacks, room enter events, cinematic waypoint moves, the aspect crop, parallax and
 * the tornado. Each test plays the scene, drives it by events, hero positions or screen
 * resolutions, advances time with Engine.Run or Engine.Frame, and asserts on the camera, the
 * rooms, callback order or sprite state.
 */
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;
using Xunit;

public class CameraTests : CameraSceneTest
{
    [Fact]
    public void ShakesFinishAndTransitionsCallTheirCallbacks()
    {
        PlayScene();
        var calls = new List<string>();
        Events.Subscribe<E_CameraShakeComplete>(zone.gameObject, () => calls.Add("shaken"));
        var preset = ScriptableObject.CreateInstance<ShakePreset>();
        preset.Duration = .5f;

        Events.Trigger(new E_CameraShake { shakePreset = preset });
        // The 0.5 s shake has not ended at 0.4 s. The exit transition starts then, and by 0.6 s
        // only the shake has reported back.
        Engine.Run(.4f);
        Events.Trigger(new E_CameraTransitionExit { OnTransitionExitEnded = () => calls.Add("covered") });
        Engine.Run(.2f);
        Assert.Equal(new[] { "shaken" }, calls);
        Engine.Run(.4f);
        // By 1.0 s the exit has covered the screen, so its step is 1 and "covered" has been
        // called.
        Assert.Equal(1f, transitions.Step);
        Events.Trigger(new E_CameraTransitionEnter { OnTransitionEnterStarted = () => calls.Add("entering"), OnTransitionEnterEnded = () => calls.Add("shown") });
        // The enter-started callback runs at once when the event is raised. The ended callback
        // follows within 0.6 s, bringing the step back to 0.
        Assert.Equal(new[] { "shaken", "covered", "entering" }, calls);
        Engine.Run(.6f);
        Assert.Equal("shown", calls[3]);
        Assert.Equal(0f, transitions.Step);
    }

    [Fact]
    public void EnteringARoomRaisesItsName()
    {
        PlayScene(() =>
        {
            rooms.Rooms.Add(new Room { ID = "Cave", Dimensions = new Rect(-10, -10, 20, 20) });
            rooms.Rooms.Add(new Room { ID = "Tower", Dimensions = new Rect(10, -10, 20, 20) });
        });
        var entered = new List<E_CameraOnRoomEnter>();
        Events.Subscribe<E_CameraOnRoomEnter>(zone.gameObject, e => entered.Add(e));

        // Cave spans x from -10 to 10 and Tower from 10 to 30. At x = 15 the hero enters Tower,
        // reported with id 1. At x = 40 he is in no room, reported as id -1 with an empty name.
        hero.transform.position = new Vector3(15, 0);
        Engine.Frame();
        hero.transform.position = new Vector3(40, 0);
        Engine.Frame();

        Assert.Equal(new[] { (1, "Tower"), (-1, "") }, entered.ConvertAll(e => (e.id, e.name)));
    }

    [Fact]
    public void TheCameraTravelsItsWaypointsWithTheirEasesAndGivesBackItsTargets()
    {
        PlayScene(() => rooms.Rooms.Add(new Room { ID = "Hall", Dimensions = new Rect(-10, -10, 20, 20) }));
        var point = new GameObject("Point").transform;
        point.position = new Vector3(8, 0);
        var step = Step<CameraMovementCinematicStep>(("loop", false), ("roomsToRemove", new[] { "Hall" }),
            ("wayPoints", new[] { new CameraMovementWaypoint { transform = point, size = 3, time = 2, ease = Ease.Linear } }));
        Cinematic(step).Play();

        Engine.Run(1f);
        // Halfway through, at 1 s, the camera is near x = 4, compared to one decimal place.
        Assert.Equal(4f, proCamera.transform.position.x, 1);
        Assert.Empty(proCamera.CameraTargets);
        Assert.Empty(rooms.Rooms);
        // By 2.1 s the move has ended, so the camera sits on the waypoint and the hero target and
        // Hall room are back.
        Engine.Run(1.1f);
        Assert.Equal(8f, proCamera.transform.position.x);
        Assert.Equal(3f, proCamera.GameCamera.orthographicSize);
        Assert.Same(hero.transform, proCamera.CameraTargets[0].TargetTransform);
        Assert.Equal("Hall", rooms.Rooms[0].ID);
    }

    [Fact]
    public void TheViewIsCroppedToTheAspectAndParallaxLayersFollowTheCamera()
    {
        PlayScene();
        var crop = proCamera.gameObject.AddComponent<CameraCrop>();
        Engine.Frame();
        Screen.SetResolution(2520, 1080, true);
        crop.UpdateCrop();
        var wide = proCamera.GameCamera.rect;
        Screen.SetResolution(1440, 1080, true);
        crop.UpdateCrop();
        var tall = proCamera.GameCamera.rect;
        // Resolution is set back to 1920x1080 before the asserts, so a failing assert cannot leave
        // another resolution for later tests.
        Screen.SetResolution(1920, 1080, true);
        // The rects match a 16:9 view. At 2520x1080 the width is (16/9) / (2520/1080) ≈ 0.762,
        // centred with x ≈ 0.119. At 1440x1080 the height is (4/3) / (16/9) = 0.75, centred with y
        // = 0.125.
        Assert.Equal((.119f, 0f, .762f, 1f), (Round(wide.x), wide.y, Round(wide.width), wide.height));
        Assert.Equal((0f, .125f, 1f, .75f), (tall.x, tall.y, tall.width, tall.height));

        var layer = new GameObject("Hills").transform;
        var parallax = new GameObject("Parallax").AddComponent<Parallax>();
        parallax.layers.Add(new Parallax.ParallaxLayer { layer = layer, weight = 2, offset = new Vector2(1, 0) });
        var still = new GameObject("Mountains").transform;
        still.position = new Vector3(4, 1);
        new GameObject("Parallax1").AddComponent<Parallax1>().layers.Add(new Parallax1.ParallaxLayer { layer = still });
        // With the camera at (6,5,-10), the weighted, offset layer should follow to (2,2,-4). The
        // Parallax1 layer, with its defaults, should stay at (4,1).
        proCamera.transform.position = new Vector3(6, 5, -10);
        Engine.Frame();
        Assert.Equal(new Vector3(2, 2, -4), layer.position);
        Assert.Equal(new Vector3(4, 1), still.position);
    }

    [Fact]
    public void TheTornadoShowsAgainOnItsNextSweep()
    {
        PlayScene();
        var tornado = new GameObject("Tornado");
        var sprite = tornado.AddComponent<SpriteRenderer>();
        tornado.AddComponent<TornadoOfTime>();
        Engine.Frame();

        Events.Trigger(new E_ActivateTornado { point = Vector3.zero });
        // The first sweep has 5.2 s to finish before the tornado is activated again. One second
        // into the next sweep, its sprite should be shown again at full alpha.
        Engine.Run(5.2f);
        Events.Trigger(new E_ActivateTornado { point = Vector3.zero });
        Engine.Run(1f);

        Assert.Equal((true, 1f), (sprite.enabled, sprite.color.a));
    }

    /// <summary>
    /// Rounds to three decimals, so the crop rects compare with the asserted values despite float
    /// error.
    /// </summary>
    static float Round(float value) => (float)System.Math.Round(value, 3);
}
