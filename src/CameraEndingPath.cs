/*
 * Plays a scripted end-of-game camera tour. Prepare stops normal play and camera following, then
 * Run starts the EndingCamera coroutine, which walks endingSequenceSteps in order. For each step
 * with a positive seqTime, it snaps the camera to the step's target and zoom, starts DOTween pan
 * and zoom sequences, narrates the chosen localized line, waits, then fades out and may show a
 * title before the next step. Fade completion arrives through event callbacks that clear a paused
 * flag the coroutine polls. After the last step the letterbox range is restored, EndLauncher
 * launches the ending and Complete becomes true.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

/// <summary>
/// One stop of the ending tour, set up in the inspector; the coroutine reads it field by field and
/// writes back seqZoom, seqTarget and active.
/// </summary>
[System.Serializable]
public class EndingSequenceStep
{
	public bool active = true;
	public bool setDarkBg;
	public float seqTime = 1;
	/// <summary>
	/// MoveOrthosize applies this only when it is above zero; the gizmo frame draws -1 as size 5.
	/// </summary>
	public float seqZoom = -1;
	public Transform seqTarget;

	public LocalizedString[] narrations;
	/// <summary>
	/// Index into narrations, used when the step narrates, so it must be within that array's
	/// bounds; EndNarrativePicker changes it through SetNarrativeVariant.
	/// </summary>
	public int narrationVariant;
	public float panDelay;
	public float zoomDelay;

	public PanSecuenceStep[] panningTo = new PanSecuenceStep[0];
	public ZoomSecuenceStep[] zoomTo = new ZoomSecuenceStep[0];
	
	public bool useNarrativeMessage;
	/// <summary>
	/// Seconds the title stays up after the fade-out when useNarrativeMessage is set; it is also
	/// added to the running total for the step.
	/// </summary>
	public float narrativeTime;
	public LocalizedString narrativeMessage;
}

[System.Serializable]
public class PanSecuenceStep
{
	/// <summary>
	/// The camera follows path linearly over this many seconds, keeping its own z.
	/// </summary>
	public float time;
	public Transform[] path = new Transform[0];
	public Ease ease = Ease.OutQuad;
}

[System.Serializable]
public class ZoomSecuenceStep
{
	/// <summary>
	/// Orthographic size to tween to; a negative value adds no zoom leg.
	/// </summary>
	public float target;
	public float time;
	public Ease ease = Ease.OutQuad;
}

/// <summary>
/// EndLauncher is required because EndingCamera calls its LaunchEnding once every step has played.
/// </summary>
[RequireComponent(typeof(EndLauncher))]
public class CameraEndingPath : MonoBehaviour
{
	/// <summary>
	/// Set only at the very end of EndingCamera, after LaunchEnding has been called.
	/// </summary>
	public bool Complete { get; private set; }

	public bool activateWithKey;

	/// <summary>
	/// Letterbox range used while the tour plays; the controller's previous range is saved before
	/// and restored after.
	/// </summary>
	public Vector2 letterboxAmount;
	public GameObject firstGameobjectActive;
	public List<EndingSequenceStep> endingSequenceSteps;

	/// <summary>
	/// In the editor only, music pitch and Time.timeScale are set to this factor, so 2 plays the
	/// whole tour at double speed.
	/// </summary>
	public float boostTime = 2;

	IEventService events;
	AudioSource music;

	/// <summary>
	/// Keeps Run from starting a second coroutine and lets Update drag the hero; only ever set to
	/// true.
	/// </summary>
	bool running;

	/// <summary>
	/// Kept so the next step can kill the previous step's tween before starting its own.
	/// </summary>
	Sequence currentPaningSequence;
	Sequence currentZoomSequence;

	Camera camera;

	void Awake()
	{
		camera = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GameCamera;

		events = Bridavia.Core.Get<IEventService>();
		music = GetComponent<AudioSource>();

		// Targets start hidden, so each one is shown only while its own step plays.
		DisableScenes();
	}

	/// <summary>
	/// Sets up the scene for the tour: pause is blocked, ambient music stops, camera targets are
	/// removed, and the rooms and numeric boundaries components are turned off, leaving the camera
	/// to be moved directly by EndingCamera.
	/// </summary>
	public void Prepare()
	{
		GameplayDirector.instance.PauseBlocked = true;
		Hero.instance.PrepareForFinalEnding();
		AmbientManager.instance.DisableAmbientMusic();

		ProCamera2D.Instance.RemoveAllCameraTargets(0);
		ProCamera2D.Instance.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DRooms>().enabled = false;
		ProCamera2D.Instance.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DNumericBoundaries>().enabled = false;

		SetBackGround(true);
		firstGameobjectActive.SetActive(true);
	}

	void DisableScenes()
	{
		for (int i = 0; i < endingSequenceSteps.Count; ++i)
		{
			if (endingSequenceSteps[i].seqTarget != null)
				endingSequenceSteps[i].seqTarget.gameObject.SetActive(false);
		}
	}

	void Update()
	{
		if (running)
		{
			// Moves the hero onto the camera each frame while the tour runs.
			Hero.instance.transform.position = camera.transform.position;
		}
	}

	public void Run()
	{
		// Does nothing outside play mode or once the tour has started.
		if (Application.isPlaying && !running)
		{
			Bridavia.Core.Get<IHeroSkinsService>().Set(HeroSkinTypes.Normal);
			running = true;
			StartCoroutine(EndingCamera());
		}
	}

	/// <summary>
	/// index must be a valid step position; variant is checked only later, when that step narrates.
	/// </summary>
	public void SetNarrativeVariant(int index, int variant)
	{
		endingSequenceSteps[index].narrationVariant = variant;
	}
	

	IEnumerator EndingCamera()
	{
		// Step 0 is rewritten to start from where the camera already is, so its snap and zoom
		// leave the view unchanged.
		endingSequenceSteps[0].seqZoom = camera.orthographicSize;
		endingSequenceSteps[0].seqTarget = camera.transform;

		var letterboxController = camera.GetComponent<LetterboxController>();
		float cumulatedTime = 0;
		Vector2 saveLetterBoxAmount = letterboxController.letterboxRange;
		letterboxController.letterboxRange = letterboxAmount;
		letterboxController.Set(true);

		music.Play();

		if (Application.isEditor)
		{
			music.pitch = boostTime;
			Time.timeScale = boostTime;
		}

		for (int i = 0; i < endingSequenceSteps.Count; ++i)
		{
			EndingSequenceStep currentStep = endingSequenceSteps[i];
			// The fade callbacks may run after the loop has moved on, so they read this copy.
			int stepIndex = i;

			// Adds step seconds, title seconds and the letterbox animation time; a 3 s step with a
			// 2 s title and a 0.5 s animation adds 5.5.
			cumulatedTime += currentStep.seqTime + currentStep.narrativeTime + letterboxController.animationTime;

			currentStep.active = true;

			// Steps whose seqTime is zero or less are skipped whole, narration included.
			if (currentStep.seqTime > 0 && currentStep.active)
			{
				if (currentStep.seqTarget != null)
				{
					// Step 0's target is now the camera transform itself, so it is not toggled.
					if (i != 0)
						currentStep.seqTarget.gameObject.SetActive(true);

					MoveCamera(currentStep);
					MoveOrthosize(currentStep);

					DoPan(currentStep);
					DoZoom(currentStep);

					SetBackGround(currentStep.setDarkBg);
				}

				bool paused = true;

				// Step 0 narrates at once; later steps wait for the fade-in callback, which clears
				// paused and then narrates.
				if (i > 0)
				{
					FadeIn(OnFadeComplete: () =>
                    {
                        paused = false;
						EndGameNarrativeManager.Narrate((string)currentStep.narrations[currentStep.narrationVariant]);
					});

					yield return new WaitUntil(() => !paused);
				}
				else
				{
					EndGameNarrativeManager.Narrate((string)currentStep.narrations[currentStep.narrationVariant]);
				}


				// Scaled by Time.timeScale, so the editor boost shortens it too.
				yield return new WaitForSeconds(currentStep.seqTime);

				EndGameNarrativeManager.Vanish();
				FadeOut();

				paused = true;
				// When the fade-out ends, the step's target is hidden, then either the title is
				// shown or the wait below is released at once.
				FadeOut(OnFadeComplete: () =>
				{
					if (stepIndex != 0 && currentStep.seqTarget != null)
						currentStep.seqTarget.gameObject.SetActive(false);

					if (currentStep.useNarrativeMessage)
						EndGameTitleManager.ShowTitle(currentStep.narrativeMessage, currentStep.narrativeTime);
					else
						paused = false;
				});

				if (currentStep.useNarrativeMessage)
				{
					// With a title, the wait ends narrativeTime seconds after the fade-out was
					// requested, not after it finished.
					yield return new WaitForSeconds(currentStep.narrativeTime);
					paused = false;
				}

				// Holds the loop until one of the two paths above clears paused.
				yield return new WaitUntil(() => !paused);
			}
		}

		letterboxController.letterboxRange = saveLetterBoxAmount;

		letterboxController.Deactivate();

		GetComponent<EndLauncher>().LaunchEnding();

		Complete = true;
	}

	void SetBackGround(bool dark)
	{
		if (dark)
			DarkBgController.instance.SetDarkBg();
		else
			DarkBgController.instance.SetLightBg();
	}

	void DoPan(EndingSequenceStep currentStep)
	{
		// Kill(true) first completes the previous pan, so the camera lands on its last point
		// before the new sequence begins.
		currentPaningSequence.Kill(true);
		currentPaningSequence = DOTween.Sequence();
		// Pan legs run one after another after panDelay seconds; a null or empty path adds no leg.
		currentPaningSequence.AppendInterval(currentStep.panDelay);

		foreach (var panningSecuencStep in currentStep.panningTo)
		{
			if (panningSecuencStep.path != null && panningSecuencStep.path.Length > 0)
			{
				currentPaningSequence.Append(
					camera.transform.DOPath(
						path: GetCameratPositions(panningSecuencStep.path),
						duration: panningSecuencStep.time,
						pathType: PathType.Linear,
						pathMode: PathMode.Full3D)
					.SetEase(panningSecuencStep.ease));
			}
		}
	}

	Vector3[] GetCameratPositions(Transform[] path)
	{
		// Each point keeps the camera's current z, so the path moves only x and y.
		Vector3[] ret = new Vector3[path.Length];
		for(int i = 0; i < path.Length; ++i)
		{
			ret[i] = GetCameratPosition(path[i]);
		}

		return ret;
	}

	void DoZoom(EndingSequenceStep currentStep)
	{
		currentZoomSequence.Kill(true);
		currentZoomSequence = DOTween.Sequence();
		currentZoomSequence.AppendInterval(currentStep.zoomDelay);

		foreach (var zoomSequencStep in currentStep.zoomTo)
		{
			// Negative targets are left out, so a -1 entry adds no zoom leg.
			if(zoomSequencStep.target >= 0)
				currentZoomSequence.Append(camera.DOOrthoSize(zoomSequencStep.target, zoomSequencStep.time).SetEase(zoomSequencStep.ease));
		}
	}

	Vector3 GetCameratPosition(Transform target)
	{
		return new Vector3(target.position.x, target.position.y, camera.transform.position.z);
	}

	void MoveOrthosize(EndingSequenceStep currentStep)
	{
		if (currentStep.seqZoom > 0)
		{
			camera.orthographicSize = currentStep.seqZoom;
		}
	}

	void MoveCamera(EndingSequenceStep currentStep)
	{
		camera.transform.position = GetCameratPosition(currentStep.seqTarget);
	}

	/// <summary>
	/// Editor preview: a cyan frame at each step target, white lines along each pan path with red
	/// frames for every zoomTo size at each point, and yellow lines joining consecutive step
	/// targets.
	/// </summary>
	void OnDrawGizmos()
	{
		for(int j = 0; j < endingSequenceSteps.Count; ++j)
		{
			EndingSequenceStep seq = endingSequenceSteps[j];
			if (seq.seqTarget == null)
				continue;

			var istartPos = seq.seqTarget.transform.position;
			var heigh = seq.seqZoom;
			Gizmos.color = Color.cyan;
			DrawZoom(istartPos, ref heigh);

			var startPos = istartPos;

			Gizmos.color = Color.white;
			for (int i = 0; i < seq.panningTo.Length; ++i)
			{
				Transform[] path = seq.panningTo[i].path;

				// A null or empty path stops drawing the rest of that step's pan legs.
				if (path == null || path.Length == 0)
					break;

				for(int k = 0; k < path.Length; ++k)
				{
					if (path[k] == null)
						break;

					if(k == 0)
					{
						Gizmos.DrawLine(startPos, path[k].position);
					}
					else
					{
						Gizmos.DrawLine(path[k - 1].position, path[k].position);
					}

					Gizmos.color = Color.red;
					for (int g = 0; g < seq.zoomTo.Length ; ++g)
					{
						heigh = seq.zoomTo[g].target;
						DrawZoom(path[k].position, ref heigh);
					}
				}
				// The next leg's first line starts from this leg's last point.
				startPos = path[path.Length - 1].position;
			}
		}

		Gizmos.color = Color.yellow;

		if (endingSequenceSteps.Count >= 2)
		{
			for (int j = 1; j < endingSequenceSteps.Count; ++j)
			{
				EndingSequenceStep seq = endingSequenceSteps[j];
				EndingSequenceStep prevSeq = endingSequenceSteps[j - 1];

				if (prevSeq.seqTarget != null && seq.seqTarget != null)
					Gizmos.DrawLine(prevSeq.seqTarget.position, seq.seqTarget.position);
			}
		}
	}
	
	/// <summary>
	/// Draws a 16:9 rectangle around center with half-height height; -1 becomes 5, giving a
	/// half-width of about 8.9, and the ref lets the caller see the replaced value.
	/// </summary>
	void DrawZoom(Vector3 center, ref float height)
	{
		if (height == -1)
			height = 5;

		var width = height * 16 / 9;

		var points = new Vector3[8];

		points[0] = center + new Vector3(-width, height);
		points[1] = center + new Vector3( width, height);
		points[2] = center + new Vector3( width, height);
		points[3] = center + new Vector3( width, -height);
		points[4] = center + new Vector3( width, -height);
		points[5] = center + new Vector3(-width, -height);
		points[6] = center + new Vector3(-width, -height);
		points[7] = center + new Vector3(-width, height);

		Gizmos.DrawLine(points[0], points[1]);
		Gizmos.DrawLine(points[2], points[3]);
		Gizmos.DrawLine(points[4], points[5]);
		Gizmos.DrawLine(points[6], points[7]);
	}

	void FadeOut(System.Action OnFadeComplete = null)
	{
		// Wraps the optional callback so a null one is skipped when the transition reports its
		// end.
		events.Trigger(new E_CameraTransitionExit() { OnTransitionExitEnded = () => { OnFadeComplete?.Invoke(); } });
	}

	void FadeIn(System.Action OnFadeComplete = null)
	{
		events.Trigger(new E_CameraTransitionEnter() { OnTransitionEnterEnded = () => { OnFadeComplete?.Invoke(); } });
	}

	/// <summary>
	/// Sets every step's active flag to the opposite of step 0's, so mixed flags all end up equal.
	/// </summary>
	void ToggleAllSequences()
	{
		bool newVal = !endingSequenceSteps[0].active;
		foreach (var endStep in endingSequenceSteps)
		{
			endStep.active = newVal;
		}
	}
}
