using System.Collections;
using UnityEngine;

public partial class SaveInProgressController
{
	/// <summary>
	/// Fades the icon in with the eating animation, runs the save, and hides the icon once the
	/// chosen display time has passed in real time, so a paused game still hides it.
	/// </summary>
	private void DisplaySequence()
	{
		StartCoroutine(DisplayRoutine());
	}

	private IEnumerator DisplayRoutine()
	{
		fadeAnimation.DOPlayForward();
		animator.Play(MinionEatingAnimation);
		InvokeSaveBehaviour();
		yield return new WaitForSecondsRealtime(timeDisplaying);
		HideIcon();
	}
}
