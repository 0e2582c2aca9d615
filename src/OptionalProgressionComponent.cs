/*
 * Base for scene triggers: subclasses call Unlock, which logs the id and asks the optional
 * progression service to unlock it.
 */
using UnityEngine;

public abstract class OptionalProgressionComponent : MonoBehaviour
{
    public string id;

    private IOptionalProgressionService OptionalProgression => Bridavia.Core.Get<IOptionalProgressionService>();

    protected void Unlock()
    {
        Bridavia.Core.Log.Info("Unlocking " + id);
        OptionalProgression.Unlock(id);
    }
}
