/*
 * Shows a chat message tied to this object while an object named Hero is inside its 2D trigger,
 * and hides the message when Hero leaves.
 */
using UnityEngine;

namespace Proto
{
    [AddComponentMenu("Proto/DisplayChat")]
    public class DisplayChat : MonoBehaviour
    {
        [Multiline]
        public string textToDisplay = "?";

        void OnTriggerEnter2D(Collider2D collision)
        {
            // Only an exact GameObject name match counts, so any other collider entering or
            // leaving is ignored.
            if (collision.gameObject.name == "Hero")
            {
                ChatManager.DisplayMessage(new WithoutTimeReadingChatData(gameObject, textToDisplay));
            }
        }

        void OnTriggerExit2D(Collider2D collision)
        {
            if (collision.gameObject.name == "Hero")
            {
                ChatManager.HideMessage();
            }
        }
    }
}
