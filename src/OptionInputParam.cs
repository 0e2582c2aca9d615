using TMPro;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A text option (a character name, a channel): the text of its input field, and the event sent
/// with the text when the player ends editing it.
/// </summary>
public class OptionInputParam : MonoBehaviour
{
    [SerializeField] private TMP_InputField inputField;

    public UnityEvent<string> onEndEdit => inputField.onEndEdit;

    public string Text
    {
        get => inputField.text;
        set => inputField.text = value;
    }
}
