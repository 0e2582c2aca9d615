using Rewired;
using System;

/// <summary>
/// Whether chat viewers can currently enter the raffle.
/// </summary>
public enum RaffleState
{
    Closed,Open
}

public enum RaffleMode
{
    Random,First,Currency
}
