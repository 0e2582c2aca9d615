/// <summary>
/// Texts for when no time has passed and for day, week, month and year units.
/// </summary>
public struct TimeStrings
{
    public string noTimePassed;
    public string days;
    public string weeks;
    public string months;
    public string years;
}
