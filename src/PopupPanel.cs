using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A question with an accept and a cancel button. Display shows the texts of Data; either button,
/// or Cancel, hides the panel and runs that button's action.
/// </summary>
public class PopupPanel : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI description;
    [SerializeField] private Button acceptButton;
    [SerializeField] private TextMeshProUGUI acceptLabel;
    [SerializeField] private Button cancelButton;
    [SerializeField] private TextMeshProUGUI cancelLabel;

    public PopupPanelData Data { get; set; }

    private void Awake()
    {
        acceptButton.onClick.AddListener(() => Close(Data.accept));
        cancelButton.onClick.AddListener(Cancel);
    }

    public void Display()
    {
        description.text = Data.descriptionKey;
        acceptLabel.text = Data.accept.labelKey;
        cancelLabel.text = Data.cancel.labelKey;
        gameObject.SetActive(true);
        cancelButton.Select();
    }

    public void Cancel()
    {
        Close(Data.cancel);
    }

    private void Close(PopupPanelButton button)
    {
        gameObject.SetActive(false);
        button.action?.Invoke();
    }
}
