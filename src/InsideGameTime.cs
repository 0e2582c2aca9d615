/*
 * Converts in-game day counts and second counts into coarse units and display strings, using a
 * fixed calendar of 7-day weeks, 30-day months and 360-day years.
 */
using UnityEngine;

public static class InsideGameTime
{
	public const string HourFormat = "{0:D3}:{1:D2}:{2:D2}";

	/// <summary>
	/// 3599999 seconds formats as 999:59:59, the largest time the three-digit hour field holds.
	/// </summary>
	private const int MaxSecondsToHourFormat = 3599999;

	public static int ToYears(int days) => days / 360;
	public static int ToMonths(int days) => days / 30;
	public static int ToWeeks(int days) => days / 7;

	public static string MinimizedDaysString(int days, TimeStrings strings)
	{
		// Picks the largest unit with at least one whole step: 400 days gives 1 year, 45 gives 1
		// month, 10 gives 1 week, 3 gives 3 days, and 0 or a negative count gives noTimePassed.
		if (days >= 360) return string.Format(strings.years, ToYears(days));
		if (days >= 30) return string.Format(strings.months, ToMonths(days));
		if (days >= 7) return string.Format(strings.weeks, ToWeeks(days));
		if (days >= 1) return string.Format(strings.days, days);
		return strings.noTimePassed;
	}

	/// <summary>
	/// Seconds are truncated before dividing: 3725.9 s gives 62 whole minutes, which Repeat wraps
	/// to 2.
	/// </summary>
	public static int ToMinutesModule(float seconds) => (int)Mathf.Repeat(((int)seconds / 60), 60);
	public static int ToHours(float seconds) => (int)seconds / 3600;
	public static int ToSecondsModule(float seconds) => (int)Mathf.Repeat(seconds, 60);

	public static string GetTimeFormat(float seconds)
	{
		float secondsClamp = Mathf.Clamp(seconds, 0, MaxSecondsToHourFormat);
		// For example, 3725 seconds gives "001:02:05", and a negative value is clamped to
		// "000:00:00".
		return string.Format(HourFormat, ToHours(secondsClamp), ToMinutesModule(secondsClamp), ToSecondsModule(secondsClamp));
	}
}
