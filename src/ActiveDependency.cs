/*
 * Each frame, copies the target's own active flag onto this object.
 */
using UnityEngine;

public class ActiveDependency : MonoBehaviour
{
    public GameObject target;

    void Update()
    {
        gameObject.SetActive(target.activeSelf);
    }
}
