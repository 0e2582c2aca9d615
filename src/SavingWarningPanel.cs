using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// First-run panel warning that the game saves by itself; its button closes it and the next
/// first-run panel shows.
/// </summary>
public class SavingWarningPanel : MonoBehaviour, IFirstScreenQueuablePanel
{
    [SerializeField] private Button continueButton;

    private void Awake()
    {
        continueButton.onClick.AddListener(Continue);
    }

    public void Activate()
    {
        gameObject.SetActive(true);
        continueButton.Select();
    }

    private void Continue()
    {
        gameObject.SetActive(false);
        InitialScreenDirector.TryShowNextPanel();
    }
}
