using UnityEngine;

/// <summary>
/// Counts the progress its children report (grass cut, minions hugged); once each child present at
/// Start has reported, it unlocks its optional-progress id.
/// </summary>
public class MilestoneProgressionManager : OptionalProgressionComponent
{
    private int remaining;

    private void Start()
    {
        remaining = transform.childCount;
    }

    public void Progress()
    {
        remaining--;
        if (remaining == 0)
        {
            Unlock();
        }
    }
}
