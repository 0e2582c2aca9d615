/*
 * Fills two pause-menu labels from the progression service each time Refresh is called: unlocked
 * endings out of 100, and total play time, which is the saved time plus the current run's time.
 */
using System;
using TMPro;
using UnityEngine;

public class PauseProgressionInfoController : MonoBehaviour
{
	private IProgressionService progression;

	[SerializeField]
	private TextMeshProUGUI endingsUnlocked;

	[SerializeField]
	private TextMeshProUGUI timePlaying;

	private static readonly string endingsUnlockedFormat = "{0}/100";

	private void Awake()
	{
		progression = Bridavia.Core.Get<IProgressionService>();
	}

	public void Refresh()
	{
		endingsUnlocked.text = String.Format(endingsUnlockedFormat, progression.UnlockedEndingsCount);
		timePlaying.text = InsideGameTime.GetTimeFormat(progression.GetCurrentTimePlaying() + GameplayDirector.CurrentRunTime); 
	}
}
