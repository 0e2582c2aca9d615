/*
 * Keeps a UI object selected for gamepad navigation. Each frame it remembers the current selection
 * and, if the selection is lost, restores the last one. The component is enabled only in gamepad
 * mode and follows input-mode change events from the UI input service.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectionKeeper : MonoBehaviour
{
	private GameObject lastSelected;
    private IUIInputService UIInputService => Bridavia.Core.Get<IUIInputService>();

    void Awake ()
	{
        if (UIInputService.Available)
        {
            IUIInputService inputService = Bridavia.Core.Get<IUIInputService>();
            enabled = inputService.Available && inputService.Mode == UIInputMode.Gamepad;
            inputService.OnDataChanged += OnUIInputDataChanged;
        }
	}

	private void OnDestroy ()
	{
        if (UIInputService.Available)
            Bridavia.Core.Get<IUIInputService>().OnDataChanged -= OnUIInputDataChanged;
	}

    private void OnUIInputDataChanged(UIInputDataChangeEvent e)
    {
		enabled = e.data.mode == UIInputMode.Gamepad;
    }

    void Update ()
	{
        if (EventSystem.current != null)
        {
            if (EventSystem.current.currentSelectedGameObject == null)
            {
                // If nothing was ever selected, lastSelected is null and this call leaves the
                // selection empty.
                EventSystem.current.SetSelectedGameObject(lastSelected);
            }
            else
            {
                lastSelected = EventSystem.current.currentSelectedGameObject;
            }
        }
	}
}
