/*
 * Input debugging component. While debugInputWrapper is set, it logs the wrapper's horizontal axis
 * and its run, jump and pause buttons every frame. On each keyboard layout change reported by the
 * input service, it logs the move, jump, action and pause bindings. OnKeyboardTypeChanged and
 * OnJoystickTypeChanged pass a type straight to the service.
 */
using PlatformerPro.ThirdPartyWrappers;
using System.Text;
using UnityEngine;

public class RewiredInputWrapperTest : MonoBehaviour
{
    
    [SerializeField] private bool debugInputWrapper;
    [SerializeField] KeyboardTypes keyboardType;
    [SerializeField] JoystickTypes joystickType;
    
    RewiredInputWrapper inputWrapper;
    IInputService input;
    

    /// <summary>
    /// Reused for every layout printout and cleared at its start.
    /// </summary>
    StringBuilder sb;
    
    void Awake()
    {
        sb = new StringBuilder();
        
        inputWrapper = GetComponent<RewiredInputWrapper>();
        input = Bridavia.Core.Get<IInputService>();
        // Removed in OnDestroy, so the service keeps no reference to this object once destroyed.
        input.onKeyboardLayoutChange += PrintButtons;
        

    }

    void OnDestroy()
    {
        input.onKeyboardLayoutChange -= PrintButtons;
    }

    private void Update()
    {
        if (debugInputWrapper) { 
            Debug.Log(inputWrapper.HorizontalAxisDigital);
            Debug.Log(inputWrapper.RunButton);
            Debug.Log(inputWrapper.JumpButton);
            Debug.Log(inputWrapper.PauseButton);
            
         }
    }


    void OnKeyboardTypeChanged(KeyboardTypes type)
    {
        input.KeyboardType = type;
    }

    void OnJoystickTypeChanged(JoystickTypes type)
    {
        input.JoystickType = type;
    }

    void PrintButtons(KeyboardInputActions inputs)
    {
        sb.Clear();

        sb.Append("MOVE: ");
        // string.Join lists every binding of the action, separated by commas.
        sb.AppendLine(string.Join(", ", inputs.move));

        sb.Append("JUMP: ");
        sb.AppendLine(string.Join(", ", inputs.jump));

        sb.Append("ACTION: ");
        sb.AppendLine(string.Join(", ", inputs.action));

        sb.Append("PAUSE: ");
        sb.AppendLine(string.Join(", ", inputs.pause));

        // Logs the builder's text as one four-line message.
        Debug.Log(sb);
    }
}
