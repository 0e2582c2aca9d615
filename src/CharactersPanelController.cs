using UnityEngine;

/// <summary>
/// The character (skin) selection panel of the gallery, shown on the global canvas by
/// SkinSelectorService. Hiding it raises E_SkinSelectionClosed, so the gallery takes input again.
/// </summary>
public class CharactersPanelController : MonoBehaviour
{
    public bool Active => gameObject.activeSelf;

    public void Display()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        Events.Trigger<E_SkinSelectionClosed>();
    }
}
