/*
 * At Start, shows, hides or destroys this object once, depending on whether the chosen ending is
 * unlocked in progression.
 */
using UnityEngine;

public class AlterWithEnding : MonoBehaviour
{
    [SerializeField] private ProgressAlterationType alterationType;
    [SerializeField] private EndingTypes endingType;

    void Start()
    {
        // If the component is disabled in the scene, the check is skipped and the object keeps its
        // state.
        if (enabled == false)
        {
            return;
        }
        
        bool hasEnding = Bridavia.Core.Get<IProgressionService>().IsEndingUnlocked(endingType);

        switch (alterationType)
        {
            case ProgressAlterationType.DisplayIfTrue:
                gameObject.SetActive(hasEnding);
                break;
            case ProgressAlterationType.HideIfTrue:
                gameObject.SetActive(!hasEnding);
                break;
            case ProgressAlterationType.DestroyIfTrue:
                // Destroy acts only when the ending is unlocked. Any alteration type not handled
                // by this switch leaves the object untouched.
                if (hasEnding)
                {
                    Destroy(gameObject);
                }
                break;
        }
    }
}
