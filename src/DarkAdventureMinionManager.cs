/*
 * Keeps minion enemies under this object idle while they are off camera. In Awake, each child with
 * a CameraRenderedNotificator, inactive ones included, has its Enemy disabled and recorded by
 * instance ID. Visibility events then turn that Enemy on and off.
 */
using PlatformerPro;
using System.Collections.Generic;
using UnityEngine;

public class DarkAdventureMinionManager : MonoBehaviour
{
    readonly Dictionary<int, Enemy> enemies = new Dictionary<int, Enemy>();

    void Awake()
    {
        var notificators = GetComponentsInChildren<CameraRenderedNotificator>(true);
        foreach (var notificator in notificators)
        {
            notificator.onBecameInvisible += Notificator_onBecameInvisible;
            notificator.onBecameVisible += Notificator_onBecameVisible;

            var enemy = notificator.GetComponent<Enemy>();

            // Keyed by the notificator's GameObject instance ID, which the visibility handlers
            // look up. This means each notificator needs an Enemy on the same object.
            enemies.Add(notificator.gameObject.GetInstanceID(), notificator.GetComponent<Enemy>());
            enemy.enabled = false;
        }
    }

    private void Notificator_onBecameInvisible(GameObject minion)
    {
        enemies[minion.GetInstanceID()].enabled = false;
    }

    private void Notificator_onBecameVisible(GameObject minion)
    {
        enemies[minion.GetInstanceID()].enabled = true;
    }
}
