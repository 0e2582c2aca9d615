using System;
using System.Collections.Generic;
using Bridavia;
using DG.Tweening;
using PlatformerPro;
using UnityEngine;

/// <summary>
/// The player's character, one per gameplay scene. It drives the Platformer PRO character with the
/// manual input or, in scripted moments, the automatic input; carries the items under
/// ItemsContainer (picked, used, withdrawn and removed by type); on the action (run) button it
/// interacts with the current interactable, or else uses the last item picked; and turns into the
/// super form, which slashes with the super sword.
/// </summary>
[RequireComponent(typeof(Character), typeof(CharacterHealth))]
public class Hero : MonoBehaviour
{
    public enum GoreParticles
    {
        Blood
    }

    public static Hero instance;

    public Character character;
    public PlatformerPro.Input manualInput;
    /// <summary>
    /// The jump settings; the prototype's stairs ending asks how high the hero can jump.
    /// </summary>
    public AirMovement airMovement;
    public AutomaticInput automaticInput;
    public SpriteRenderer spriteRenderer;

    public List<CharacterItem> currentItems = new List<CharacterItem>();
    public List<SkillTypes> currentSkills = new List<SkillTypes>();
    public Boulder currentBomb;
    public bool isSuperLonk;

    [SerializeField] private Transform itemsContainer;
    [SerializeField] private GameObject exclamation;
    [SerializeField] private GameObject[] goreParticles;
    [SerializeField] private float pickTime = 1f;

    private HeroInputState inputState;
    private Launchable launchable;

    public Transform ItemsContainer => itemsContainer;
    public IInteractable Interactable { get; set; }
    public bool Launched => launchable != null && launchable.Launched;

    /// <summary>
    /// Enabled lets the character read its input; Disabled and Blocked stop it. Only setting this
    /// lifts a block.
    /// </summary>
    public HeroInputState InputState
    {
        get { return inputState; }
        set
        {
            inputState = value;
            character.InputEnabled = value == HeroInputState.Enabled;
        }
    }

    public bool Visible
    {
        get { return spriteRenderer.enabled; }
        set
        {
            spriteRenderer.enabled = value;
            itemsContainer.gameObject.SetActive(value);
        }
    }

    public bool VisibleExclamation
    {
        set { exclamation.SetActive(value); }
    }

    private void Awake()
    {
        instance = this;
        character = GetComponent<Character>();
        launchable = GetComponent<Launchable>();
        character.Input = manualInput;
        InputState = HeroInputState.Enabled;
        Events.Subscribe<E_SetItemPicked>(gameObject, OnSetItemPicked);
        GetComponent<CharacterHealth>().Damaged += OnHurt;
    }

    /// <summary>
    /// The action is on the run button, the one the touch input's action button drives.
    /// </summary>
    private void Update()
    {
        PlatformerPro.Input input = character.Input;
        if (inputState == HeroInputState.Enabled && input != null && input == manualInput && input.RunButton == ButtonState.Pressed)
        {
            Act();
        }
    }

    private void Act()
    {
        if (Interactable != null && Interactable.IsInteractionAvailable)
        {
            Interactable.Interact();
        }
        else if (isSuperLonk)
        {
            ((CharacterItem_SuperSword)GetItem(ItemTypes.SuperSword)).Slash();
        }
        else if (currentItems.Count > 0)
        {
            CharacterItem item = currentItems[currentItems.Count - 1];
            // The shovel digs the cell under the hero's feet; no other item takes data from here.
            object data = item.ItemType == ItemTypes.Shovel
                ? (object)TilemapManager.instance.removableTilemap.WorldToCell(transform.position + Vector3.down)
                : null;
            item.Use(data);
        }
    }

    #region Control

    /// <summary>
    /// Turns the player's input off and on again; a block stays in place.
    /// </summary>
    public void SetPlayerInputEnabled(bool enabled)
    {
        if (inputState != HeroInputState.Blocked)
        {
            InputState = enabled ? HeroInputState.Enabled : HeroInputState.Disabled;
        }
    }

    /// <summary>
    /// The character follows the automatic input, which starts with no key pressed.
    /// </summary>
    public void EnableAutomaticInput()
    {
        automaticInput.currentKey = AutomaticInputKey.None;
        character.Input = automaticInput;
    }

    public void EnableManualInput()
    {
        character.Input = manualInput;
    }

    public void PrepareForCinematic()
    {
        Interactable = null;
        WithdrawAllItems();
        EnableAutomaticInput();
    }

    public void PrepareForFinalEnding()
    {
        PrepareForCinematic();
        InputState = HeroInputState.Blocked;
    }

    public void ReturnPlayerControl()
    {
        EnableManualInput();
        InputState = HeroInputState.Enabled;
    }

    /// <summary>
    /// A positive x scale faces right.
    /// </summary>
    public void FaceTo(bool right)
    {
        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(Mathf.Abs(scale.x) * (right ? 1 : -1), scale.y, scale.z);
    }

    public void TransformIntoSuperLonk()
    {
        isSuperLonk = true;
        Carry(ItemTypes.SuperSword);
    }

    public void AddOnLaunchableEndCallback(Action callback)
    {
        launchable.onLaunchEnded += callback;
    }

    public void RemoveOnLaunchableEndCallback(Action callback)
    {
        launchable.onLaunchEnded -= callback;
    }

    /// <summary>
    /// The fire trinket (or the princess) saves the hero from the lava and puts him at the respawn.
    /// </summary>
    public void UseFireTrinket(Vector3 respawnPosition)
    {
        character.SetVelocityY(0);
        transform.position = respawnPosition;
    }

    /// <summary>
    /// A hurt from an enemy (Platformer PRO's damage event of the hero's health) launches the ending
    /// its EndLauncher holds.
    /// </summary>
    public void OnHurt(object sender, DamageInfoEventArgs args)
    {
        Component causer = args.DamageInfo.DamageCauser;
        if (causer != null)
        {
            causer.GetComponentInParent<EndLauncher>()?.LaunchEnding();
        }
    }

    public GameObject GetGoreParticles(GoreParticles type)
    {
        return goreParticles[(int)type];
    }

    #endregion

    #region Items

    public CharacterItem GetItem(ItemTypes type)
    {
        return currentItems.Find(item => item.ItemType == type);
    }

    public bool HasItem(ItemTypes type)
    {
        return GetItem(type) != null;
    }

    /// <summary>
    /// Uses a carried item; the data goes to the item's OnUse.
    /// </summary>
    public void UseItem(ItemTypes type, object data = null)
    {
        GetItem(type)?.Use(data);
    }

    public void WithdrawAllItems()
    {
        foreach (CharacterItem item in currentItems)
        {
            item.Withdraw();
        }
    }

    public void RemoveTreasure(ItemTypes type)
    {
        CharacterItem item = GetItem(type);
        if (item != null)
        {
            currentItems.Remove(item);
            Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// Shows the pickable over a short grab: input is off meanwhile, the pickable hears when it is
    /// picked and when the show ends, and E_ItemPicked announces what was shown.
    /// </summary>
    public void Pick(IPickable pickable)
    {
        Interactable = null;
        FaceTo(pickable.Transform.position.x >= transform.position.x);
        SetPlayerInputEnabled(false);
        character.ForceAnimation(HeroAnimationState.Grab, pickTime);
        pickable.OnItemPicked();
        Events.Trigger(new E_ItemPicked { item = pickable.ItemToDisplay });
        DOTween.Sequence().AppendInterval(pickTime).AppendCallback(() =>
        {
            pickable.OnAnimationEnded();
            SetPlayerInputEnabled(true);
        });
    }

    /// <summary>
    /// E_SetItemPicked hands the hero an item without the pick show (as the respawn does).
    /// </summary>
    private void OnSetItemPicked(E_SetItemPicked e)
    {
        Carry(e.item);
    }

    /// <summary>
    /// Hangs a copy of the item's prefab from ItemsContainer; an item already carried is kept.
    /// </summary>
    private void Carry(ItemTypes type)
    {
        if (!HasItem(type))
        {
            currentItems.Add(Instantiate(Core.Get<IResourceService>().GetItem(type), itemsContainer));
        }
    }

    #endregion
}
