using Bridavia;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The character (skin) selection panel of the gallery, shown on the global canvas by
/// SkinSelectorService. Its arrows cycle the available skins, putting each on and showing its
/// name. Hiding it raises E_SkinSelectionClosed, so the gallery takes input again.
/// </summary>
public class CharactersPanelController : MonoBehaviour
{
    [SerializeField] private Button previousButton;
    [SerializeField] private Button nextButton;
    [SerializeField] private TextMeshProUGUI skinName;

    private IHeroSkinsService Skins => Core.Get<IHeroSkinsService>();

    public bool Active => gameObject.activeSelf;

    private void Awake()
    {
        previousButton.onClick.AddListener(() => Step(-1));
        nextButton.onClick.AddListener(() => Step(1));
    }

    public void Display()
    {
        gameObject.SetActive(true);
        skinName.text = Skins.Current.Name;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        Events.Trigger<E_SkinSelectionClosed>();
    }

    /// <summary>
    /// Wraps around at both ends; a current skin that is not listed counts as the first.
    /// </summary>
    private void Step(int step)
    {
        var available = Skins.AllAvailable;
        int index = 0;
        for (int i = 0; i < available.Count; i++)
        {
            if (available[i].ID == Skins.Current.ID && available[i].source == Skins.Current.source)
            {
                index = i;
            }
        }
        var skin = available[(index + step + available.Count) % available.Count];
        Skins.Set(skin);
        skinName.text = skin.Name;
    }
}
