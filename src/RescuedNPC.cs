/*
 * A rescued prisoner NPC that takes on a skin once recruited. OnRecruit moves it to
 * WaitingSubscription. When onSubscribeSkin resolves, and the NPC has not been killed meanwhile,
 * it stops the loading particles, shows the skin's standing sprite, fills the chat line, announces
 * the new hero and becomes Subscribed. OnKill unsubscribes the skin and announces the departure
 * only for a subscribed NPC, and always ends in Killed, so a later promise resolution does
 * nothing.
 */
using UnityEngine;
using TMPro;
using I2.Loc;
using RSG;
using System.Collections.Generic;

public class RescuedNPC : NPC
{
	private static readonly string NewHeroJoins = "narrations/newherojoins";
	private static readonly string NewHeroLeft = "narrations/newheroleft";
	private static readonly string SomeoneKey = "general/someone";

	private enum RescueState
	{
		InPrison = 0,
		WaitingSubscription,
		Subscribed,
		Killed
	}

	public IPromise<SkinDataInfo> onSubscribeSkin;

	public SkinDataInfo skin;

	public LocalizedString chatKey;
    public DisplayChat chat;

    public ParticleSystem loadingParticles;

	IHeroSkinsService skinDB;
	RescueState state;

    protected override void Awake()
	{
		base.Awake();
		skinDB = Bridavia.Core.Get<IHeroSkinsService>();
	}

	public void RefreshChat(SkinDataInfo skin)
	{
		// Chat text changes only when the skin has a name or an owner; otherwise the previous text
		// stays.
		if (skin.Name.Length > 0 || skin.Owner.Length > 0)
		{
			var owner = skin.Owner;
			// Owner "[unknown]" is replaced by the localized SomeoneKey text with its first letter
			// upper-cased.
			if (owner == "[unknown]")
				owner = Bridavia.Core.Get<ILocalizationService>().GetLocalizedString(RescuedNPC.SomeoneKey).FirstCharToUpper();
			// chatKey converts to the localized format string, with {0} taking the skin name and
			// {1} the owner.
			chat.TextToDisplay = string.Format(chatKey, skin.Name, owner);
		}
	}

	public void OnRecruit()
	{
		state = RescueState.WaitingSubscription;
		chat.TextToDisplay = "I am\n error.";
		onSubscribeSkin.Then((SkinDataInfo skin) =>
		{
			if (state != RescueState.Killed)
			{
				this.skin = skin;

				DeactivateParticles();

				// Sprites may change after this, and OnSpritesLoaded then swaps in the new
				// standing sprite.
				skin.ObservableSprites.onValueChanged += OnSpritesLoaded;
				RefreshChat(skin);
				GetComponent<SpriteRenderer>().sprite = skin.Sprites["Lonk_Stand"];

				TreasureTextManager.DisplayMessageByLocalizationKey(RescuedNPC.NewHeroJoins, -1, null, skin.Name);

				state = RescueState.Subscribed;
			}
		});
	}

	void DeactivateParticles()
	{
		var emission = loadingParticles.emission;
		var main = loadingParticles.main;
		// Stops new particles and lets the existing ones finish rather than clearing them.
		emission.rateOverTime = 0;
		main.loop = false;
	}

	void OnSpritesLoaded(Dictionary<string, Sprite> sprites)
	{
		GetComponent<SpriteRenderer>().sprite = sprites["Lonk_Stand"];
	}

	void OnKill()
	{
		if(state == RescueState.Subscribed)
		{
			skin.ObservableSprites.onValueChanged -= OnSpritesLoaded;
			skinDB.Unsubscribe(skin.ID);
			TreasureTextManager.DisplayMessageByLocalizationKey(RescuedNPC.NewHeroLeft, -1, null, skin.Name);
		}
		state = RescueState.Killed;
	}

	void OnDestroy()
	{
		// The skin outlives this NPC, so its sprite handler goes with it.
		if (skin != null) skin.ObservableSprites.onValueChanged -= OnSpritesLoaded;
	}
}
