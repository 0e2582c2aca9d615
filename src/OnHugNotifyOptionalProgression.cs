/*
 * Huggable object that, the first time a hug ends, advances the MilestoneProgressionManager found
 * on itself or a parent; later hugs do nothing. It takes part in hugs but cannot pass obstacles.
 */
using UnityEngine;

public class OnHugNotifyOptionalProgression : MonoBehaviour, IHuggable
{
    private bool hugged;

    public GameObject hugTarget => gameObject;

    public bool IsHugEnabled => true;

    public bool CanPassObstacles => false;

    public void Hug()
    {

    }

    public void OnHugEnd()
    {
        if (!hugged)
        {
            Debug.Log("Entro");
            GetComponentInParent<MilestoneProgressionManager>().Progress();
            hugged = true;
        }
    }
}
