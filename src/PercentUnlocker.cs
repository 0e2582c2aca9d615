/*
 * Shows or hides its game object by comparing the progression value with unlockAt. With
 * showIfMoreThanEqualsValue set it is active at or above that value, otherwise only below it. It
 * checks at Start and on every value change.
 */
using UnityEngine;

public class PercentUnlocker : MonoBehaviour
{
    public int unlockAt = 125;
    public bool showIfMoreThanEqualsValue;

    public IProgressionService Progression => Bridavia.Core.Get<IProgressionService>();

    private void Awake()
    {
        Progression.onProgressionValueChanged += CheckAvailability;
    }

    private void Start()
    {
        CheckAvailability(Progression.ProgressionValue);
    }

    private void OnDestroy()
    {
        Progression.onProgressionValueChanged -= CheckAvailability;
    }

    private void CheckAvailability(int value)
    {
        if (showIfMoreThanEqualsValue)
        {
            // Example: unlockAt 125 and value 125 activate the object here; the other branch would
            // deactivate it.
            gameObject.SetActive(value >= unlockAt);
        }
        else
        {
            gameObject.SetActive(value < unlockAt);
        }
    }
}
