/*
 * Plays the ProCamera2D shake preset at presetIndex whenever any collider enters this trigger. The
 * shake component is found on the camera in Awake.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

namespace Proto
{
    [AddComponentMenu("Proto/ShakeTrigger")]
    public class ShakeTrigger : MonoBehaviour
    {
        ProCamera2DShake shake;
        public int presetIndex;

        private void Awake()
        {
            shake = ProCamera2D.Instance.GetComponent<ProCamera2DShake>();
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            shake.Shake(presetIndex);
        }
    }
}
