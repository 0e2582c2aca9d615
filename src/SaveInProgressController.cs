using UnityEngine;
using DG.Tweening;
using System;

public partial class SaveInProgressController : MonoBehaviour
{
	public float minTimeToDisplayIcon = 1f;
	public float maxTimeToDisplayIcon = 3f;

    private readonly string MinionEatingAnimation = "MinionEatingPizza";

    private CanvasGroup canvasGroup;
    private DOTweenAnimation fadeAnimation;
    private Animator animator;

	private static SaveInProgressController instance;
	private StateSwitch displaySaveSwitch;
	private float timeDisplaying;
	private Action saveBehaviour;

	// Awake, not Start: a persist can come before the first frame (a scene change right after
	// boot), and its save must not be dropped.
	public void Awake() {
		instance = this;
        animator = GetComponentInChildren<Animator>();
        fadeAnimation = GetComponent<DOTweenAnimation>();
        canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0f;
		// The switch begins off; while on, further save requests skip the icon.
		displaySaveSwitch = new StateSwitch(DisplaySequence, null, SwitchStates.OFF);
	}

	public static void DisplaySaveInProgress(Action saveBehaviour)
	{
		// With no instance (no save icon placed), the save runs at once without the icon.
		if (instance == null)
			saveBehaviour?.Invoke();
		else
			instance._DisplaySaveInProgress(saveBehaviour);
	}

	private void _DisplaySaveInProgress(Action saveBehaviour)
	{
		if (displaySaveSwitch != null && displaySaveSwitch.CurrentState == SwitchStates.OFF)
		{
			this.saveBehaviour = saveBehaviour;
			// The icon stays for a random time between the minimum and maximum, 1 to 3 seconds by
			// default.
			timeDisplaying = UnityEngine.Random.Range(minTimeToDisplayIcon, maxTimeToDisplayIcon);
			displaySaveSwitch.TurnOn();
		}
		else
		{
			// While the icon is already showing, the save runs at once without a second display.
			saveBehaviour?.Invoke();
		}
	}

	private void HideIcon()
	{
		fadeAnimation.DOPlayBackwards();
		displaySaveSwitch.TurnOff();
	}

	private void InvokeSaveBehaviour() => saveBehaviour?.Invoke();
}
