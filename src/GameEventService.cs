/*
 * On construction, reads the EventsSeasons asset once, stores the active season's set name and
 * applies it as the sprite mod set. Setting enabled to true reapplies that set only when no mod is
 * active. Setting it to false deactivates any active mod.
 */
using UnityEngine;
using static Bridavia.Core;

public class GameEventService : IGameEventService
{
    public string currentEvent { get; private set; }

    public bool enabled 
    { 
        // Enabled needs both a season event and an active mod, so an event whose set failed to
        // apply reads as disabled.
        get => hasEventActive && mods.hasActiveMod;
        set => ActivateEvent(value);
    }

    /// <summary>
    /// True when a season named an event, so the checks below act only when an event is set.
    /// </summary>
    public bool hasEventActive => !string.IsNullOrEmpty(currentEvent);

    private SpriteModService mods => Get<SpriteModService>();

    public GameEventService()
    {
        SetEvent();
    }

    private void ActivateEvent(bool active)
    {
        if (active)
        {
            if (!mods.hasActiveMod)
            {
                TrySetEvent();
            }
            return;
        }

        if (mods.hasActiveMod)
        {
            mods.DeactivateCurrent();
        }
    }

    private void SetEvent()
    {
        // A missing asset or an empty season list logs an error and leaves currentEvent null,
        // which hasEventActive treats as no event.
        var currentEvents = Resources.Load<EventsSeasons>("EventsSeasons");
        if (currentEvents != null && currentEvents.seasons.Count > 0)
        {
            currentEvent = currentEvents.Current;
            TrySetEvent();
        }
        else
        {
            Debug.LogError("Events empty or not found");
        }
    }

    private void TrySetEvent()
    {
        try
        {
            if (hasEventActive)
            {
                // Errors thrown while applying the set are logged instead of thrown, so
                // construction and enabled changes still complete.
                mods.CurrentSet = currentEvent;
            }
        }
        catch(System.Exception e)
        {
            Debug.LogError(e);
        }
    }
}
