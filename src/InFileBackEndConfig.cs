/*
 * Mock backend settings asset created from the editor menu. It holds a loss probability clamped to
 * 0–1, a minimum and maximum response delay, and a retry flag.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "InFileBackEndConfig", menuName = "Reventure/Services/Mock/InFileBackEndConfig")]
public class InFileBackEndConfig : ScriptableObject
{
    [Range(0, 1.0f)]
    public float simulateLoss = 0.0f;
    public float minResponseDelay = 0.1f;
    public float maxResponseDelay = 0.8f;
    public bool shouldRetry = true;
}
