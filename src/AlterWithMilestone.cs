/*
 * Shows or hides this object from the unlock state of one milestone. The state is checked at Start
 * and, if the object ended up hidden, checked again on each matching E_MilestoneAchieved event.
 */
using UnityEngine;

public class AlterWithMilestone : MonoBehaviour
{
    [SerializeField] private ProgressAlterationType alterationType;
    [SerializeField] private MilestoneTypes milestoneType;
    [SerializeField] private bool preventMilestoneEvent;

    void Start()
    {
        if (enabled == false)
        {
            return;
        }

        // The component listens only when Alter left the object inactive, since an object already
        // shown needs no later update. preventMilestoneEvent turns this listening off.
        if (Alter() == false && !preventMilestoneEvent)
        {
            Bridavia.Core.Get<IEventService>().Subscribe<E_MilestoneAchieved>(gameObject, OnMilestoneAchieved);
        }
    }

    void OnMilestoneAchieved(E_MilestoneAchieved e)
    {
        // Events for other milestones are ignored.
        if (e.milestone == milestoneType)
        {
            Alter();
        }
    }

    private bool Alter()
    {
        bool milestoneUnlocked = Bridavia.Core.Get<IProgressionService>().IsMilestoneUnlocked(milestoneType);

        bool active = false;

        // HideIfTrue makes the object active only while the milestone is locked. DisplayIfTrue,
        // and any other type, make it active only once the milestone is unlocked. For example,
        // HideIfTrue with the milestone unlocked gives false and hides the object.
        switch (alterationType)
        {
            case ProgressAlterationType.HideIfTrue:
                if (!milestoneUnlocked)
                {
                    active = true;
                }

                break;
            case ProgressAlterationType.DisplayIfTrue:
            default:
                if (milestoneUnlocked)
                {
                    active = true;
                }

                break;
        }
        
        gameObject.SetActive(active);
        // The returned flag tells Start whether it still needs to listen.
        return active;
    }
}
