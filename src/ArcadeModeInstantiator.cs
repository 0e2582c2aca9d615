/*
 * Instantiates the assigned prefab once, when this component awakes.
 */
using UnityEngine;

public class ArcadeModeInstantiator : MonoBehaviour
{
    [SerializeField]
    private GameObject prefab;
    [SerializeField]
    private GameObject arcadeModePrefab;
    private void Awake()
    {
        Instantiate(prefab);
    }
}
