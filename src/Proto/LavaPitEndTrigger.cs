/*
 * The first collider to enter the trigger schedules the lava pit ending to load six seconds later.
 * The open flag makes every later entry do nothing.
 */
using UnityEngine;

namespace Proto
{
    [AddComponentMenu("Proto/LavaPitEndTrigger")]
    public class LavaPitEndTrigger : MonoBehaviour {

        bool open;

        private void OnTriggerEnter2D(Collider2D collision) {
            if (open) {
                return;
            }
            open = true;
            Invoke(nameof(LoadEnding), 6);
        }

        void LoadEnding()
        {
            GameManager.LoadEnding(EndingTypes.LavaPit);
        }

    }
}
