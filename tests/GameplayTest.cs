/*
 * A base class for gameplay tests. It builds the gameplay scene by hand and collects each ending
 * triggered into endings, in order. It also gives subclasses helpers for touch input, carrying
 * items and tilemaps of leaves, and reflection access to fields by name. PlayGameplay must run
 * before the helpers that use hero.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Bridavia;
using PlatformerPro;
using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// A run in the gameplay scene, built as the scene would hold it: the hero (character, automatic
/// input, sprite, direction facer, item container), the director, and a camera whose exit
/// transitions end at once.
/// </summary>
public abstract class GameplayTest : TestGame
{
    protected Hero hero;
    protected Collider2D heroCollider;
    /// <summary>
    /// Filled by the camera's E_EndingTriggered subscriber, so tests compare it with the endings
    /// they expect, in order.
    /// </summary>
    protected readonly List<EndingTypes> endings = new List<EndingTypes>();

    protected void PlayGameplay(Action buildScene = null)
    {
        Core.Get<ISceneService>().GoToGameplay();
        Engine.Frame();
        var heroObject = new GameObject("Hero");
        // The hero object stays inactive while its components and fields are added. In Unity,
        // Awake and OnEnable on an inactive object wait until it is activated, so they run with
        // every reference already set.
        heroObject.SetActive(false);
        heroCollider = heroObject.AddComponent<BoxCollider2D>();
        hero = heroObject.AddComponent<Hero>();
        hero.automaticInput = heroObject.AddComponent<AutomaticInput>();
        hero.spriteRenderer = heroObject.AddComponent<SpriteRenderer>();
        heroObject.AddComponent<UnitySpriteDirectionFacer>();
        // itemsContainer and exclamation are set through reflection by name, as Set finds fields
        // of any access level.
        Set(hero, "itemsContainer", Child(heroObject, "Items").transform);
        Set(hero, "exclamation", Child(heroObject, "Exclamation"));
        heroObject.SetActive(true);
        new GameObject("Director").AddComponent<GameplayDirector>();
        var camera = new GameObject("Camera");
        Events.Subscribe<E_CameraTransitionExit>(camera, e => e.OnTransitionExitEnded());
        Events.Subscribe<E_EndingTriggered>(camera, e => endings.Add(e.ending));
        // buildScene runs before the frame, so its objects exist from the scene's first update.
        buildScene?.Invoke();
        Engine.Frame();
    }

    /// <summary>Gives the hero touch controls and returns their action button.</summary>
    protected UIInputButton TouchControls()
    {
        var controls = new GameObject("Controls");
        // Inactive for the same reason as the hero: the UIInput fields are wired before its
        // components wake.
        controls.SetActive(false);
        var input = controls.AddComponent<UIInput>();
        input.actionButton = controls.AddComponent<UIInputButton>();
        input.horizontalAxis = controls.AddComponent<UIInputAxis>();
        input.horizontalAxis.negative = Child(controls, "Left").AddComponent<UIInputButton>();
        input.horizontalAxis.positive = Child(controls, "Right").AddComponent<UIInputButton>();
        controls.SetActive(true);
        hero.manualInput = input;
        // manualInput is assigned first and control is then handed back, so the hero reads the
        // touch buttons from the next frame.
        hero.ReturnPlayerControl();
        Engine.Frame();
        return input.actionButton;
    }

    protected void Press(UIInputButton button)
    {
        // The event data is null; the button is held down for one frame and then released, which
        // gives the hero one frame of pressed input.
        button.OnPointerDown(null);
        Engine.Frame();
        button.OnPointerUp(null);
    }

    protected T Carry<T>(ItemTypes type) where T : CharacterItem
    {
        Events.Trigger(new E_SetItemPicked { item = type });
        // The item is fetched after the pick event, and the cast throws InvalidCastException if
        // the item is not a T.
        return (T)hero.GetItem(type);
    }

    /// <summary>A tilemap of cut-able leaves at the given cells, with its TilemapManager.</summary>
    protected Tilemap Leaves(params Vector3Int[] cells)
    {
        var level = new GameObject("Removable");
        level.SetActive(false);
        var tilemap = level.AddComponent<Tilemap>();
        level.AddComponent<BoxCollider2D>();
        level.AddComponent<TilemapManager>().removableTilemap = tilemap;
        // A single Tile instance named "Leaves" fills every cell given.
        var leaves = ScriptableObject.CreateInstance<Tile>();
        leaves.name = "Leaves";
        foreach (var cell in cells) tilemap.SetTile(cell, leaves);
        level.SetActive(true);
        return tilemap;
    }

    protected static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        // SetParent with worldPositionStays false keeps the child's local transform at identity
        // under its parent.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    protected static void Set(object target, string field, object value) => Field(target, field).SetValue(target, value);

    protected static T Get<T>(object target, string field) => (T)Field(target, field).GetValue(target);

    static FieldInfo Field(object target, string name)
    {
        // The search walks from the runtime type up through its base types. DeclaredOnly finds
        // private fields declared on base classes, one type at a time. A name declared nowhere
        // runs past object, where type becomes null and the next GetField throws
        // NullReferenceException.
        for (var type = target.GetType(); ; type = type.BaseType)
        {
            var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (field != null) return field;
        }
    }
}
