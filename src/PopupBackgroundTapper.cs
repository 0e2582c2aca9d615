/*
 * Turns a click on the popup background button into an E_PopupBackgroundTap event, which the popup
 * controllers act on.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class PopupBackgroundTapper : MonoBehaviour
{
    Button button;

    protected void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        Events.Trigger<E_PopupBackgroundTap>();
    }
}
