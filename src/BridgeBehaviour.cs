/*
 * Treats a TrapDoor as a bridge. Its hook surfaces are switched off before deploy and on after,
 * and the trap door is restored when the shotgun-picked event arrives.
 */
using UnityEngine;

[RequireComponent(typeof (TrapDoor))]
public class BridgeBehaviour : MonoBehaviour {
    
    private TrapDoor trapDoor;
    
    void Awake () {
        trapDoor = GetComponent <TrapDoor> ();
        Bridavia.Core.Get<IEventService>().Subscribe<E_ShotgunPicked>(gameObject, OnShotgunPicked);
    }

    void OnShotgunPicked(E_ShotgunPicked e)
    {
        trapDoor.Restore();
    }

    void Start () {
        trapDoor.OnBeforeDeploy = delegate {
            SetHookSurface (false);
        };
        trapDoor.OnAfterDeploy = delegate {
            SetHookSurface (true);
        };
    }

    public void DeployBridge () {
        trapDoor.Deploy ();    
    }

    void SetHookSurface (bool active) {
        // Searched on every call, so it covers the children present at that time; inactive
        // children are skipped by default.
        HookSurface [] hookSurfaces = GetComponentsInChildren <HookSurface> ();
        foreach (HookSurface hookSurface in hookSurfaces) {
            hookSurface.Active = active;
        }
    }
}
