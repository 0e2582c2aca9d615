/*
 * Asset listing seasonal events by date window. Current is the set name of the first season, in
 * list order, whose window contains the present UTC time, or an empty string when none does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "EventsSeasons", menuName = "Reventure/EventsSeasons")]
public class EventsSeasons : ScriptableObject
{
    public bool activeOnEditor = true;
    public string Current => GetCurrentEvent();
    public List<EventSeason> seasons = new List<EventSeason>();

    private bool Active => true;

    private string GetCurrentEvent()
    {
        var current = "";
        if(Active)
        {
            foreach (var s in seasons)
            {
                if (s.Active)
                {
                    current = s.set;
                    break;
                }
            }
        }
        return current;
    }
}

[Serializable]
public struct EventSeason
{
    public string set;
    [Range(1, 12)]
    public int initMonth;
    [Range(1, 31)]
    public int initDay;
    [Range(1, 12)]
    public int endMonth;
    [Range(1, 31)]
    public int endDay;

    public bool Active => IsActive();

    private bool IsActive()
    {
        try
        {
            var now = DateTimeUtils.ToUnixTimestamp(DateTime.UtcNow);
            // Both ends use the current year. The window starts at 00:00:00 on the start day and
            // ends at 23:59:59 on the end day, and both comparisons are strict. A window such as
            // Dec 20 to Jan 5 ends before it starts, so it never matches.
            var init = DateTimeUtils.ToUnixTimestamp(new DateTime(
                DateTime.UtcNow.Year, 
                initMonth, 
                initDay, 
                0, 
                0,
                0));
            var end = DateTimeUtils.ToUnixTimestamp(new DateTime(
                DateTime.UtcNow.Year, 
                endMonth, 
                endDay,
                23,
                59,
                59));
            
            return init < now && now < end;
        }
        catch(ArgumentOutOfRangeException e)
        {
            Debug.LogWarning(e.Message);
            return false;
        }
    }
}
