/*
 * Sends OnHeal every physics step to anything staying inside the trigger; a receiver is not
 * required.
 */
using UnityEngine;

public class HealArea : MonoBehaviour {
    private void OnTriggerStay2D(Collider2D collision)
    {
        collision.gameObject.SendMessage("OnHeal", SendMessageOptions.DontRequireReceiver);
    }
}
