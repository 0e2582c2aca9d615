/*
 * At start, fills key names into the text of every DisplayChat on this object or its children. It
 * uses the first jump binding and the first action binding, both in upper case.
 */
using UnityEngine;

namespace Proto
{
    public class KeyboardInputDefiners : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            KeyboardInputActions actions = Bridavia.Core.Get<IInputService>().KeyboardActions;
            DisplayChat[] chats = GetComponentsInChildren<DisplayChat>();
            foreach (var chat in chats)
            {
                // Placeholder {0} receives the jump key and {1} the action key.
                chat.textToDisplay = string.Format(chat.textToDisplay, actions.jump[0].ToUpper(), actions.action[0].ToUpper());
            }
        }

    }
}
