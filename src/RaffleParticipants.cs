/*
 * Keeps the raffle's entrants, one chat message per user name, and picks winners with the mode the
 * streamer service currently selects. Each winner is recorded in a set that outlives clearing the
 * entrants. Unless the service allows repeat heroes, recorded winners are left out of picks and
 * greyed in the coloured name list. Init must run before TryPickOne, because the pick modes are
 * built there.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RaffleParticipants
{
    public bool IncludePreviousWinners => streamerService.heroRepeat;
    public string[] ColouredNames => ConstructColouredNames();
    /// <summary>
    /// Expression-bodied, so every read does a fresh lookup through Bridavia.Core.
    /// </summary>
    private IStreamerService streamerService => Bridavia.Core.Get<IStreamerService>();
    /// <summary>
    /// Clear does not touch this set; only ClearPreviousWinners empties it.
    /// </summary>
    private readonly HashSet<string> previousWinners = new HashSet<string>();
    private readonly List<StreamChatMessage> participants = new List<StreamChatMessage>();
    private Dictionary<RaffleMode, IRaffleMode> pickModes;
    [SerializeField]
    private Color disabledColor;

    public void Init()
    {
        // Until this runs, pickModes is null and TryPickOne throws on the lookup.
        pickModes = new Dictionary<RaffleMode, IRaffleMode>() {
            { RaffleMode.Random, new RandomRaffleMode() },
            { RaffleMode.First, new FirstRaffleMode() },
            { RaffleMode.Currency, new CurrencyRaffleMode() }
        };
    }

    public void ClearPreviousWinners()
    {
        previousWinners.Clear();
    }

    public void Clear()
    {
        participants.Clear();
    }

    public bool TryPickOne(out string winner)
    {
        List<StreamChatMessage> validParticipants = GetValidParticipants();
        // Currency mode is asked to pick even with no valid entrants; a null result from any mode
        // means no winner and nothing is recorded.
        if (validParticipants.Count > 0 || streamerService.RaffleMode == RaffleMode.Currency) {
            winner = pickModes[streamerService.RaffleMode].Pick(validParticipants, participant => participant.userName);
            if (winner != null) {
                previousWinners.Add(winner);
                return true;
            }
        }
        winner = null;
        return false;
    }

    private List<StreamChatMessage> GetValidParticipants()
    {
        // With repeats allowed, the live participants list itself is passed to the mode, not a
        // copy.
        return IncludePreviousWinners ? participants : GetNonWinners();
    }

    private List<StreamChatMessage> GetNonWinners()
    {
        List<StreamChatMessage> nonWinners = new List<StreamChatMessage>();
        foreach (StreamChatMessage participant in participants) {
            if (CouldParticipate(participant)) {
                nonWinners.Add(participant);
            }
        }
        return nonWinners;
    }

    private string[] ConstructColouredNames()
    {
        string[] names = new string[participants.Count];
        for (int i = 0; i < names.Length; ++i) {
            StreamChatMessage participant = participants[i];
            if (!CouldParticipate(participant)) {
                // A previous winner's disabled colour overrides their own colour, giving for
                // example "<color=#RRGGBB>name</color>".
                names[i] = "<color=#" + ColorUtility.ToHtmlStringRGB(disabledColor) + ">" + participant.userName + "</color>";
            } else if (!string.IsNullOrEmpty(participant.userNameColor)) {
                names[i] = "<color=" + participant.userNameColor + ">" + participant.userName + "</color>";
            } else {
                names[i] = participant.userName;
            }
        }
        return names;
    }

    public bool TryAdd(StreamChatMessage msg)
    {
        // Names must be unique: a later message from the same name is rejected and the first one
        // kept. The comparison is exact and case-sensitive.
        if (IndexOf(msg.userName) < 0) {
            participants.Add(msg);
            return true;
        }
        return false;
    }

    public bool TryRemove(string userName)
    {
        int index = IndexOf(userName);
        if (index >= 0) {
            participants.RemoveAt(index);
            return true;
        }
        return false;
    }

    private bool CouldParticipate(StreamChatMessage msg)
    {
        return !previousWinners.Contains(msg.userName);
    }

    /// <summary>
    /// Linear scan that returns -1 when the name is absent, which TryAdd and TryRemove both test
    /// for.
    /// </summary>
    private int IndexOf(string userName)
    {
        for (int i = 0; i < participants.Count; i++) {
            if (participants[i].userName == userName) {
                return i;
            }
        }
        return -1;
    }
}
