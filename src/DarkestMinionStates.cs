/// <summary>
/// Behavior states for DarkestMinion; InitialAnimation is the zero value.
/// </summary>
public enum DarkestMinionStates
{
    InitialAnimation, Dash, Jump, EarthQuake,Relax, Died, Damaged
}
