/*
 * Loads the stairs ending five seconds after a collider enters, but only if the hero's maximum
 * jump height at that moment is 0.8 or less.
 */
using UnityEngine;

namespace Proto
{
    [AddComponentMenu("Proto/StairsEndTrigger")]
    public class StairsEndTrigger : MonoBehaviour {

        bool open;

        private void OnTriggerEnter2D(Collider2D collision) {
            // An entry while the hero can jump higher leaves the trigger unused, so a later entry
            // can still qualify.
            if (!open) {
                float jumpHeight = FindObjectOfType<Hero>().airMovement.maxJumpHeight;
                if (jumpHeight <= 0.8f) {
                    open = true;
                    Invoke(nameof(LoadEnding), 5);
                }
            }
        }

        void LoadEnding()
        {
            GameManager.LoadEnding(EndingTypes.Stairs);
        }


    }
}
