/*
 * Step events for the dark lord. StepOnePixelRight moves the parent 0.125 units to the right.
 * StepShake raises a camera shake with the step preset and plays the step clip when one is set.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class DarkLordSteps : MonoBehaviour
{
    public AudioClip darkLordStepSound;
    public ShakePreset darkLordStepPreset;

    AudioSource audioSource;
    IEventService events;

    void Start()
    {
        events = Bridavia.Core.Get<IEventService>();
        audioSource = GetComponent<AudioSource>();
    }

    public void StepOnePixelRight()
    {
        transform.parent.position += Vector3.right * 0.125f;
    }

    public void StepShake()
    {
        events.Trigger(new E_CameraShake { shakePreset = darkLordStepPreset });
        if (darkLordStepSound != null)
        {
            audioSource.clip = darkLordStepSound;
            audioSource.Play();
        }
    }
}
