/// <summary>
/// Names the tracked milestones; None is zero, the unset default, and Placeholder comes last.
/// </summary>
public enum MilestoneTypes
{
    None,
    KillJuan,
    KillDani,
    KillMiguel,
    KillJavi,
    KillAlberto,
    CannonUsed,
    KillAllCats,
    GotEarthGem,
    GotWindGem,
    GotWaterGem,
    GotFireGem,
    GotPrototype,
    PickSwordFromGuardCorpse,
    HundrethGateOpened,
    Placeholder
}
