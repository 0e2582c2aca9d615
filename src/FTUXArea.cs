/*
 * Sends this object's FTUX event the first time the hero enters the area, then disables this
 * component.
 */
using UnityEngine;

[RequireComponent(typeof(FTUXComponent))]
public class FTUXArea : TriggerArea
{
    #region Properties
    private FTUXComponent FTUX;
    #endregion
    private void Awake()
    {
        FTUX = GetComponent<FTUXComponent>();
    }


    protected override void OnTriggerEnterAction(Collider2D collider)
    {
        if (collider.GetComponent<Hero>() != null)
        {
            FTUX.TriggerEvent();
            // Repeat sends are also blocked by FTUXComponent's own triggered flag.
            enabled = false;
        }
    }
}
