using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Base for objects that show, hide or destroy themselves when Alter finds every restriction
/// satisfied (an empty list counts as satisfied).
/// </summary>
public abstract class AlterWithRestrictions : SerializedMonoBehaviour
{
    [SerializeField] private ProgressAlterationType alterationType;
    [SerializeField] private ITriggerRequirement[] restrictions;

    protected void Alter()
    {
        bool satisfied = TriggerRequirementUtils.AllRestrictionsSatisfied(restrictions);

        switch (alterationType)
        {
            case ProgressAlterationType.DisplayIfTrue:
                gameObject.SetActive(satisfied);
                break;
            case ProgressAlterationType.HideIfTrue:
                gameObject.SetActive(!satisfied);
                break;
            case ProgressAlterationType.DestroyIfTrue:
                if (satisfied)
                {
                    Destroy(gameObject);
                }
                break;
        }
    }
}
