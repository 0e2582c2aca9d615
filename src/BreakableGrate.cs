/*
 * Breaking removes the Platform component once; later calls do nothing.
 */
using UnityEngine;

public class BreakableGrate : MonoBehaviour, IBreakable {
    
    private bool broken;

    public void Break () {
        if (!broken) {
            broken = true;
            Destroy (GetComponent <Platform> ());
        }
    }
}
