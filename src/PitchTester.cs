/*
 * Plays the sound at successive scale steps above basePitch, wrapping back to the first step after
 * the last.
 */
using UnityEngine;

public class PitchTester : MonoBehaviour 
{
	/// <summary>
	/// This is the twelfth root of two, so an offset of 12 doubles the pitch.
	/// </summary>
	const float semitone = 1.0594631f;

	AudioSource audioSource = null;

	public float basePitch = 1f;

	public int[] indexToNote = new int[] {0,2,4,5,7,9,11,12};

	int currentPitchIndex = 0;

	public void PlayPitch()
	{
		audioSource.Play();

		audioSource.pitch = basePitch * GetCurrentPitch(currentPitchIndex);

		currentPitchIndex++;
		// The index wraps to 0 after the last entry, so with 8 entries index 8 becomes 0.
		currentPitchIndex = Mathf.RoundToInt(Mathf.Repeat(currentPitchIndex, indexToNote.Length));
	}

	float GetCurrentPitch(int noteIndex)
	{
		return Mathf.Pow(semitone, indexToNote[noteIndex]);
	}

	public void ResetPitch()
	{
		GetComponent<AudioSource>().pitch = 1f;
		currentPitchIndex = 0;
	}

	private void Awake()
	{
		audioSource = GetComponent<AudioSource>();
	}
}
