/*
 * Forwards Unity's FixedUpdate, Update, OnDestroy and focus callbacks to the UnityService
 * registered in Bridavia.Core, resolving it on each call.
 */
using UnityEngine;

public class UnityServiceMonoBehaviour : MonoBehaviour 
{
    private UnityService service => Bridavia.Core.Get<UnityService>();

    private void FixedUpdate()
    {
        service.TriggerFixedUpdate();
    }
    private void Update()
    {
        service.TriggerUpdate();
    }
    private void OnDestroy()
    {
        service.TriggerOnDestroy();
    }

    private void OnApplicationFocus(bool focusStatus)
    {
        service.TriggerOnApplicationFocus(focusStatus);
    }
}
