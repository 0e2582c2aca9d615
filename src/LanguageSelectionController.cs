using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The first-run language panel: a flag cell per language of the game, made from the inactive cell
/// template. Choosing a flag sets the language, closes the panel and shows the next first-run panel.
/// </summary>
public class LanguageSelectionController : MonoBehaviour, IFirstScreenQueuablePanel
{
    [SerializeField] private FlagCellController cellTemplate;
    [SerializeField] private Transform cellsContainer;

    private readonly List<FlagCellController> cells = new List<FlagCellController>();

    public void Activate()
    {
        gameObject.SetActive(true);
        if (cells.Count == 0)
        {
            foreach (string code in Bridavia.Core.Get<ILocalizationService>().GetLanguageCodes())
            {
                var cell = Instantiate(cellTemplate, cellsContainer);
                cell.gameObject.SetActive(true);
                cell.Setup(this, code);
                cells.Add(cell);
            }
        }
        cells[0].Select();
    }

    public void SetLanguage(string langCode)
    {
        Bridavia.Core.Get<IOptionsService>().Language = langCode;
        gameObject.SetActive(false);
        InitialScreenDirector.TryShowNextPanel();
    }
}
