using I2.Loc;
using UnityEngine;

/// <summary>
/// First-run panel asking whether screamers (scary content) are allowed. The answer goes to the
/// main database options, then the next first-run panel shows.
/// </summary>
public class ScreamersSelectionPanel : MonoBehaviour, IFirstScreenQueuablePanel
{
    [SerializeField] private PopupPanel popup;
    [SerializeField] private LocalizedString description;
    [SerializeField] private LocalizedString allowLabel;
    [SerializeField] private LocalizedString preventLabel;

    public void Activate()
    {
        popup.Data = new PopupPanelData
        {
            descriptionKey = description,
            accept = new PopupPanelButton { labelKey = allowLabel, action = () => Choose(true) },
            cancel = new PopupPanelButton { labelKey = preventLabel, action = () => Choose(false) }
        };
        popup.Display();
    }

    private void Choose(bool allowed)
    {
        Bridavia.Core.Get<IMainDatabaseOptionsService>().SetScreamersAllowed(allowed);
        InitialScreenDirector.TryShowNextPanel();
    }
}
