/*
 * Breaks the vine with one DOTween sequence that rotates each segment in turn to its break angle
 * over its break time. Break runs only once. It hides the one-way platforms and rotates the first
 * segment, then activates the other platforms. It then rotates the middle segments linearly and
 * the last one with a bounce. ToggleVine flips every segment between rest and break poses, and
 * GetRotations stores the current angles as break angles.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class HugeVine : MonoBehaviour, IBreakable
{
    [Serializable]
    public class VineSegment
    {
        public Transform transform;

        public float breakAngle = -26f;
        public float breakTime = 5f;
    }

    public VineSegment[] vineSegments = new VineSegment[] { new VineSegment() };

    public GameObject platformsToActivate;
    public GameObject oneWayPlatformsToDeactivate;

    bool isBroken = false;
    public void Start()
    {
        platformsToActivate.SetActive(false);
        oneWayPlatformsToDeactivate.SetActive(true);
    }

    public void Break()
    {
        if (!isBroken)
        {
            isBroken = true;
            var lastVineSegmentIndex = vineSegments.Length - 1;
            sequence = DOTween.Sequence();

            oneWayPlatformsToDeactivate.SetActive(false);
            AddSequenceStep(0, Ease.InQuad);
            sequence.AppendCallback(() =>
            {
                platformsToActivate.SetActive(true);
            });
            // Middle segments run from index 1 to length minus 2. With three segments, only index
            // 1 is handled here.
            for (int i = 1; i < lastVineSegmentIndex; i++)
            {
                AddSequenceStep(i, Ease.Linear, true);                
            }
            // With a single segment, lastVineSegmentIndex is 0, so segment 0 is appended a second
            // time and its collider is enabled.
            AddSequenceStep(lastVineSegmentIndex, Ease.OutBounce, true);

        }
    }
    private void AddSequenceStep(int index, Ease ease, bool activateCollider = false)
    {
        if (activateCollider)
        {
            // Colliders are enabled when a step is added, which happens immediately inside Break,
            // not when that segment's tween starts.
            vineSegments[index].transform.GetComponent<Collider2D>().enabled = true;            
        }
        sequence.Append(
        vineSegments[index].transform.DORotate(Vector3.forward * vineSegments[index].breakAngle, vineSegments[index].breakTime, RotateMode.Fast)
                      .SetEase(ease)
        );
    }
    private DG.Tweening.Sequence sequence;

    /// <summary> Toggle the pose of the vine</summary>
    private void ToggleVine()
    {
        // An exact zero z angle selects the break pose; any other angle resets every segment to
        // zero.
        if (vineSegments[0].transform.eulerAngles.z == 0)
        {
            foreach (var segment in vineSegments)
            {
                segment.transform.eulerAngles = Vector3.forward * segment.breakAngle;
            }
        }
        else
        {
            for (int i = 0; i < vineSegments.Length; i++)
            {
                vineSegments[i].transform.eulerAngles = Vector3.zero;
            }
        }
    }

    private void GetRotations()
    {
        for (int i = 0; i < vineSegments.Length; i++)
        {
            // Unity reports eulerAngles in the range 0 to 360, so a pose of -26 is stored as 334.
            vineSegments[i].breakAngle = vineSegments[i].transform.eulerAngles.z;
        }
    }
}
