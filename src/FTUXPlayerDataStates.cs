/// <summary>
/// States of first-time player data: Undefined by default, retrieving, then first time or not.
/// </summary>
public enum FTUXPlayerDataStates
{
	Undefined,
	RetrievingData,
	FirstTime,
	NotFirstTime
}
