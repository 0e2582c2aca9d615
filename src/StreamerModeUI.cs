/*
 * Builds the streamer-mode UI. Two hero lists subscribe to joined-heroes and raffle-mode events:
 * the first-mode list shows only the first joined name, while the standard list shows a count and
 * comma-separated names. Each list toggles its own GameObject, so just one of them is active for a
 * given mode. A switcher moves and resizes its RectTransform between two stored layouts, choosing
 * one at Start and again on each switch event.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public abstract class AbstractHeroList : MonoBehaviour
{
    protected virtual void Awake()
    {
        Events.Subscribe<E_UpdateJoinedHeroes>(gameObject, OnNewHeroesJoinedEventReceived);
        Events.Subscribe<E_RaffleModeChanged>(gameObject, OnRaffleModeChangedEventReceived);
        // Applying the current mode right away in Awake makes the right list active before any
        // event arrives.
        OnRaffleModeChanged(Bridavia.Core.Get<IStreamerService>().RaffleMode);
    }

    private void OnRaffleModeChangedEventReceived(E_RaffleModeChanged raffleMode) => OnRaffleModeChanged(raffleMode.mode);
    private void OnNewHeroesJoinedEventReceived(E_UpdateJoinedHeroes heroes) => OnNewHeroesJoined(heroes.joinedHeroes);

    protected abstract void OnRaffleModeChanged(RaffleMode mode);
    protected abstract void OnNewHeroesJoined(string[] joinedHeroes);
}

public class FirstHeroList : AbstractHeroList
{
    [SerializeField]
    private TextMeshProUGUI newHeroText;

    protected override void OnNewHeroesJoined(string[] joinedHeroes)
    {
        // An empty list clears the label instead of indexing past the end.
        if (joinedHeroes.Length == 0)
            newHeroText.text = "";
        else
            newHeroText.text = joinedHeroes[0];
    }

    protected override void OnRaffleModeChanged(RaffleMode mode)
    {
        gameObject.SetActive(mode == RaffleMode.First);
    }
}
public class StandardHeroList : AbstractHeroList
{
    [SerializeField]
    private TextMeshProUGUI counter;
    [SerializeField]
    private TextMeshProUGUI participantsText;

    protected override void OnNewHeroesJoined(string[] joinedHeroes)
    {
        counter.text = joinedHeroes.Length.ToString();
        // For example, ["a","b"] sets the counter to "2" and the participants to "a, b".
        participantsText.text = string.Join(", ", joinedHeroes);
    }

    protected override void OnRaffleModeChanged(RaffleMode mode)
    {
        gameObject.SetActive(mode != RaffleMode.First);
    }
}

public class StreamerModeUISwitcher : MonoBehaviour
{
    /// <summary>
    /// These four layouts are hidden serialized values, captured from the current RectTransform by
    /// SetStreamerModePosition and SetNormalPosition.
    /// </summary>
    [SerializeField, HideInInspector]
    private Vector2 normalModePosition;
    [SerializeField, HideInInspector]
    private Vector2 streamerModePosition;
    [SerializeField, HideInInspector]
    private Vector2 normalModeRect;
    [SerializeField, HideInInspector]
    private Vector2 streamerModeRect;

	private void Awake ()
	{
		Bridavia.Core.Get<IEventService> ().Subscribe<E_SwitchStreamerUI> (gameObject, OnSwitchUIChange);
	}

    private void Start()
    {
        // The streamer layout is used at start only when both the options flag and the streamer
        // service's enabled flag are true; later events override this with their own active value.
        SwitchToStreamerMode (Bridavia.Core.Get<IOptionsService>().TwitchSwitchUI && Bridavia.Core.Get<IStreamerService> ().enabled);
    }

    private void OnSwitchUIChange (E_SwitchStreamerUI e)
    {
        SwitchToStreamerMode (e.active);
    }

    private void SwitchToStreamerMode (bool enabled)
    {
        // True applies the stored streamer position and size; false restores the normal ones.
        if (enabled)
        {
            GoToStreamerModePosition ();
        }
        else
        {
            GoToNormalPosition ();
        }
    }

    private void SetStreamerModePosition()
    {
        streamerModePosition = (transform as RectTransform).anchoredPosition;
        streamerModeRect = (transform as RectTransform).sizeDelta;
    }

    private void SetNormalPosition()
    {
        normalModePosition = (transform as RectTransform).anchoredPosition;
        normalModeRect = (transform as RectTransform).sizeDelta;
	}

	private void GoToStreamerModePosition()
	{
		(transform as RectTransform).anchoredPosition = streamerModePosition;
		(transform as RectTransform).sizeDelta = streamerModeRect;
    }

	private void GoToNormalPosition()
	{
		(transform as RectTransform).anchoredPosition = normalModePosition;
		(transform as RectTransform).sizeDelta = normalModeRect;
    }
}
