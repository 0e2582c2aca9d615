/*
 * Acts as a global music player: static methods forward to the current instance. It crossfades
 * between clips with an optional loop point, stops with a fade, freezes the playback position, and
 * fades a low-pass filter. Tweens with SetUpdate(true) use DOTween's independent update, so they
 * progress even when the time scale is zero.
 */
using UnityEngine;
using DG.Tweening;

public class MusicDirector : MonoBehaviour
{
	[SerializeField]
	private float fadeTime = .35f;

	/// <summary>
	/// 22000 Hz is above the audible range, so at this cutoff the filter leaves the music
	/// effectively unchanged.
	/// </summary>
	private static readonly float MaxCutoffFrequency = 22000;

	[SerializeField]
	private float lowPasssFadeTime = .35f;

	[SerializeField]
	private float lowPasssCutoffFrequency = 600;

	public static MusicDirector instance;

	private bool stuck;
	private float stuckTime;

	private AudioSource musicSource;
	private AudioLowPassFilter lowPassFilter;

	private bool firstLoop;

	private Sequence musicFade;
	private Tweener lowPassFade;

	public float LoopAt { get; private set; }
	public static string CurrentClipName { get; private set; }
	public AudioClip CurrentClip => musicSource.clip;

	void Awake ()
	{
		instance = this;

		musicSource = GetComponent<AudioSource>();
		lowPassFilter = GetComponent<AudioLowPassFilter>();

		lowPassFilter.cutoffFrequency = MaxCutoffFrequency;
	}

	private void Update()
	{
		// Once stuck, the position is pinned every frame; nothing in this class clears stuck.
		if (stuck)
		{
			musicSource.time = stuckTime;
		}
		else
		{
			// firstLoop stays true during the first pass and clears once time passes LoopAt. After
			// the source wraps to 0, time is below LoopAt, so it jumps to LoopAt. With LoopAt 12
			// the clip plays 0 to the end and then repeats from 12.
			if (LoopAt > 0 && !firstLoop && musicSource.time < LoopAt)
			{
				musicSource.time = LoopAt;
				return;
			}
			else if (LoopAt > 0 && firstLoop && musicSource.time > LoopAt)
			{
				firstLoop = false;
			}
		}
		
	}

	public static void SwitchMusic(AudioClip clip, float loopAt = 0f, float fadeoutTime = -1)
	{
		instance?._SwitchMusic(clip, loopAt, fadeoutTime);
	}

	public static void StopMusic(float fadeoutTime = -1)
	{
		instance?._StopMusic(fadeoutTime);
	}

	public static void LowPassFilter(bool activate = true)
	{
		instance?._LowPassFilter(activate);
	}

	public static void StuckMusic()
	{
		instance?._StuckMusic();
	}

	private void _StuckMusic()
	{
		stuck = true;
		stuckTime = musicSource.time;
	}

	private void _LowPassFilter(bool activate)
	{
		// Finishes any running filter fade so two tweens never drive the cutoff at once.
		CompleteIfActive(lowPassFade);

		lowPassFade = lowPassFilter
			?.DOCutoffFrequency(activate ? lowPasssCutoffFrequency : MaxCutoffFrequency, lowPasssFadeTime)
			.SetUpdate(true);
	}

	private void _StopMusic(float fadeoutTime)
	{
		CompleteIfActive(musicFade);

		SetCurrentClip(null);

		// By default the fade-out takes 71% of fadeTime; with 0.35 that is about 0.25 s.
		float fadeoutTimeFinal = fadeoutTime < 0 ? fadeTime * .71f : fadeoutTime;

		musicFade = DOTween.Sequence()
			.Append(musicSource.DOFade(0, fadeoutTimeFinal));
	}

	private void _SwitchMusic(AudioClip clip, float loopAt, float fadeoutTime)
	{
		CompleteIfActive(musicFade);

		// The name updates immediately, so CurrentClipName shows the new clip during the fade-out.
		SetCurrentClip(clip);

		float fadeoutTimeFinal = fadeoutTime < 0 ? fadeTime * .71f : fadeoutTime;

		// The 29% gap makes fade-out plus silence equal fadeTime: about 0.25 s plus 0.10 s for
		// 0.35.
		musicFade = DOTween.Sequence()
			.Append(musicSource.DOFade(0, fadeoutTimeFinal))
			.AppendInterval(fadeTime * .29f)
			.AppendCallback(() =>
			{
				musicSource.clip = clip;
				Play(clip);

				// A negative loopAt gives LoopAt 0 with looping off, 0 loops the whole clip, and a
				// positive value loops back to it after the first pass.
				LoopAt = Mathf.Max(0, loopAt);
				firstLoop = true;

				musicSource.volume = 1;
				musicSource.time = 0;
				musicSource.loop = loopAt >= 0;
			}).SetUpdate(true);
	}

	private void Play(AudioClip clip)
	{
		if (clip == null)
		{
			musicSource.Stop();
		}
		else
			musicSource.Play();
	}

	private static void SetCurrentClip(AudioClip clip)
	{
		// A null clip stores an empty name.
		CurrentClipName = clip != null ? clip.name : "";
	}

	private void CompleteIfActive(Tween tween)
	{
		if (tween != null && tween.IsActive())
		{
			tween.Complete();
		}
	}

	void OnDestroy()
	{
		instance = null;
	}
}
