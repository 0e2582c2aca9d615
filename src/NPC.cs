/*
 * A character that, while alive, turns to face the hero and can be hugged, and that handles the
 * first damage it takes as its death. OnDamage, reached here through Kill, takes one of two paths.
 * When the hero is in super mode it spawns gore and destroys the object. Otherwise it plays the
 * death sounds and a falling animation, and may start a slow-motion ending and embed the weapon.
 * Hug either loads an ending or narrates the credits text.
 */
using I2.Loc;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using Bridavia;

public class NPC : MonoBehaviour, IHuggable
{

	public NPCTypes npcType = default;
	public bool canHugThroughObstacles = default;
	public EndingTypes hugEndingType = default;
	public EndingTypes stabEndingType = default;
	public EndingTypes shotgunEndingType = default;
	public GameObject killParticles = null;
	public Hero.GoreParticles goreType;
	public AudioSource stabSound = null;
	public AudioSource dyingSound = null;
	public LocalizedString creditsText = default;
	public MilestoneTypes onKillMilestone = default;
	public PaletteTypes onKillPaletteUnlocked = default;
	public string lutDisplayName = default;

	private SpriteRenderer spriteRenderer = null;

	[HideInInspector] public bool lookAtCharacter = true;
	[HideInInspector] public bool canBeHugged = true;

	protected bool isAlive = true;

	public GameObject spawnOnKill;
	public GameObject destroyOnKill;

	public UnityEvent onGoreKill;

	public GameObject hugTarget => gameObject;
	public bool IsHugEnabled => canBeHugged;

	protected virtual void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	void Update()
	{
		if(enabled && lookAtCharacter && isAlive)
		{
			// The sign is applied to the magnitude of the x scale. For example, a hero to the left
			// gives -1, so scale.x becomes -|scale.x| and the sprite faces left.
			int direction = Hero.instance.transform.position.x < transform.position.x ? -1 : 1;
			transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * direction, transform.localScale.y, transform.localScale.z);
		}
	}

	public void Kill()
	{
		if (Application.isPlaying)
		{
			// The item is given as Sword but itemObject is left unset, so the stab ending can
			// start while InsertItem skips its body.
			OnDamage(new Damage{ amount = 99999, ID = -1, item = ItemTypes.Sword });
			return;
		}
		Debug.Log("You can only use this button while playing");
	}

	void OnDamage(Damage damage)
	{
		// isAlive is cleared first, so any later damage is ignored; a disabled component also
		// ignores damage.
		if(isAlive && enabled)
		{
			isAlive = false;

			// The gore path skips the death animation, the endings and the milestone unlock.
			// onGoreKill runs before Destroy, which Unity defers to the end of the frame.
			if (Hero.instance.isSuperLonk)
			{
				Instantiate(Hero.instance.GetGoreParticles(goreType), transform.position, Quaternion.identity);
				if (spawnOnKill != null)
				{
					Instantiate(spawnOnKill, transform.position, Quaternion.identity);
				}

				if (destroyOnKill != null)
				{
					Destroy(destroyOnKill);
				}

				gameObject.SendMessage("OnKill", SendMessageOptions.DontRequireReceiver);

				PlayDeathSounds();
				
				onGoreKill.Invoke();

				Destroy(gameObject);
			}
			else
			{
				if (spawnOnKill != null)
				{
					Instantiate(spawnOnKill, transform.position, Quaternion.identity);
				}

				if (destroyOnKill != null)
				{
					Destroy(destroyOnKill);
				}

				PlayDeathSounds();
				PlayDeathAnimation();
			
				// A damage item matches at most one of these two types, so at most one ending
				// starts.
				if(stabEndingType != EndingTypes.None && damage.item == ItemTypes.Sword) 
				{
					KillNPC(stabEndingType);
					InsertItem(damage.itemObject);
				}
				
				if(shotgunEndingType != EndingTypes.None && damage.item == ItemTypes.Shotgun) 
				{ 
					KillNPC(shotgunEndingType); 
				}
			
				gameObject.SendMessage("OnKill", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void KillNPC(EndingTypes ending)
	{
		// This turns off the collider so the NPC takes no further hits, and blocks chat, pausing
		// and hero input for the rest of the ending.
		GetComponent<Collider2D>().enabled = false;
		ChatManager.Enabled = false;

		GameplayDirector.instance.PauseDisabled = true;
		Hero.instance.InputState = HeroInputState.Blocked;

		Time.timeScale = 0.1f;

		// SetUpdate(true) runs the tween on unscaled time, so time speeds linearly from 0.1 back
		// to 1 over 5 real seconds before the ending loads.
		DOTween.To( () => Time.timeScale, x => Time.timeScale = x, 1f, 5f).SetEase(Ease.Linear).SetUpdate(true).OnComplete(()=> { GameplayDirector.LoadEnding(ending, 0.5f); });
	}

	void PlayDeathSounds()
	{
		if (stabSound != null)
		{
			stabSound.Play();
		}
		// In the gore path isSuperLonk is true, so only the stab sound can play there.
		if (dyingSound != null && Hero.instance.isSuperLonk == false)
		{
			dyingSound.Play();
		}
	}
	void InsertItem (CharacterItem item)
	{
		if(item != null && item.ItemType != ItemTypes.SuperSword) {
			item.PreventWithdraw(true);
			item.transform.SetParent(transform);
			// The item is moved a quarter unit toward the NPC's centre: the unit vector times 2,
			// then divided by 8.
			Vector3 dir = (transform.position - item.transform.position).normalized * 2/8;
			item.transform.position += dir;
			// Drawing the item 5 sorting orders below the NPC makes it look stuck inside the body.
			item.ActiveGameObject.GetComponent<SpriteRenderer>().sortingOrder = spriteRenderer.sortingOrder - 5;
			item.ActiveGameObject.GetComponent<PixelPositionFixer> ()?.FixPosition ();
		}
	}

	void PlayDeathAnimation()
	{
		if(killParticles != null)
		{
			Instantiate(killParticles, transform.position, Quaternion.identity);
		}

		// Both tweens are relative: over 2 seconds the NPC tips 90 degrees about z and sinks 0.25
		// units.
		transform.DORotate(Vector3.forward * 90f, 2f).SetRelative(true).SetEase(Ease.InQuad);
		transform.DOMoveY(-0.25f, 2f).SetRelative(true).SetEase(Ease.InQuad);
		
		DisplayChat[] childs = GetComponentsInChildren<DisplayChat>();
		foreach(DisplayChat c in childs)
		{
			Destroy(c);
		}

		// The milestone is unlocked and narrated only the first time. The localized message is
		// formatted with lutDisplayName, then the unlockable options are refreshed.
		if(onKillMilestone != MilestoneTypes.None)
		{
			var progression = Core.Get<IProgressionService>();

			if(!progression.IsMilestoneUnlocked(onKillMilestone))
			{
				var eventHandler = Core.Get<IEventService>();
				var localization = Core.Get<ILocalizationService>();

				var unlockMessage = localization.GetLocalizedString("narrations/paletteunlocked");

				progression.UnlockMilestone(onKillMilestone);

				eventHandler.Trigger(new E_Narrate { text = string.Format(unlockMessage, lutDisplayName) });
				Core.Get<IOptionsService>().RefreshUnlockables();
			}
		}
	}
	public void Hug()
	{
		// A hug ending takes priority over the credits text; with neither set, a hug does nothing.
		if(hugEndingType != EndingTypes.None) {
			GameplayDirector.LoadEnding(hugEndingType, 0f);
		}
		else if (!string.IsNullOrEmpty(creditsText))
		{
			Core.Get<IEventService>().Trigger(new E_Narrate { text = creditsText });
		}
	}

	public bool CanPassObstacles => canHugThroughObstacles;
}
