/*
 * Header of one options tab: selecting or clicking it makes the parent OptionTabs show this tab,
 * and it shows or hides its own content panel. On first use it finds the controller and puts an
 * OptionActiveWatcher on every content child. Those watchers, and this header's own enable and
 * disable, make the controller rebuild the left, right and down links.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using System;

[RequireComponent(typeof(OptionTabContent))]
public class OptionTabElement : CustomSelectable, IPointerClickHandler
{
    [SerializeField] TextMeshProUGUI text;

    protected OptionTabContent content;
    protected OptionTabs controller;

    /// <summary>
    /// Sibling index; it equals the index in the controller's tab list only while every child of
    /// the controller is a tab header.
    /// </summary>
    public int TabNumber { get { return transform.GetSiblingIndex(); } }

    public Sprite Sprite { set { image.sprite = value; } }

    private bool initialized = false;

    protected override void Awake()
    {
        base.Awake();
        if (Application.isPlaying == true)
        {
            if (initialized == false)
            {
                InitializeComponent();
            }
        }
    }

    protected override void Start()
    {
        base.Start();
        if (Application.isPlaying == true)
        {
            var scenes = Bridavia.Core.Get<ISceneService>();
        }
    }

    /// <summary>
    /// Down navigation goes to the first content child that is itself active and has a Selectable,
    /// or to nothing if none qualifies.
    /// </summary>
    internal void RefreshDownSelectable()
    {
        if (content == null)
        {
            InitializeComponent();
        }

        Transform contentTransform = content.TabContent.transform;

        downSelectable = null;

        for (int i = 0; i < contentTransform.childCount; i++)
        {
            var currentOption = contentTransform.GetChild(i);
            var currentSelectable = currentOption.GetComponent<Selectable>();

            if (currentOption.gameObject.activeSelf && currentSelectable != null)
            {
                downSelectable = currentSelectable;
                break;
            }
        }
    }

    /// <summary>
    /// The parent must have OptionTabs; without it this component removes itself and the exception
    /// stops initialization.
    /// </summary>
    private void GetController()
    {
        controller = transform.parent.GetComponent<OptionTabs>();
        if (controller == null)
        {
            Destroy(this);
            throw new Exception(gameObject.name + ": OptionTabElement can't be placed unless you put a OptionTabs in parent");
        }
    }

    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);

        controller.DisplayTab(TabNumber);

        text.color = Color.yellow;
    }

    public override void OnDeselect(BaseEventData eventData)
    {
        base.OnDeselect(eventData);

        text.color = Color.white;
    }

    public virtual void DisplayTab(bool displayed = true)
    {
        if (content == null)
        {
            InitializeComponent();
        }

        content.TabContent.SetActive(displayed);
    }

    /// <summary>
    /// Must run once: every run adds another watcher and handler pair to each content child, so
    /// callers guard it with the initialized flag or a null content check.
    /// </summary>
    protected void InitializeComponent()
    {
        content = GetComponent<OptionTabContent>();
        image = GetComponent<Image>();
        GetController();

        SubscribeToOptionTabElements();

        initialized = true;
    }

    private void SubscribeToOptionTabElements()
    {
        var contentTransform = content.TabContent.transform;
        for (int i = 0; i < contentTransform.childCount; i++)
        {
            var optionActiveWatcher = contentTransform.GetChild(i).gameObject.AddComponent<OptionActiveWatcher>();
            optionActiveWatcher.onEnable += OnOptionEnabled;
            optionActiveWatcher.onDisable += OnOptionDisabled;
        }
    }

    private void OnOptionDisabled(int index)
    {
        // A disabled option matters only when it was the down target, compared by sibling index,
        // or when there is no target.
        if (downSelectable == null || downSelectable.transform.GetSiblingIndex() == index)
        {
            RefreshRavigation();
        }
    }

    private void OnOptionEnabled(int index)
    {
        // With the down target at index 2, enabling index 0 gives 2 > 0, so navigation is rebuilt
        // and down now points at index 0.
        if (downSelectable == null || downSelectable.transform.GetSiblingIndex() > index)
        {
            RefreshRavigation();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        controller.DisplayTab(TabNumber);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        RefreshRavigation();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        RefreshRavigation();
    }

    void RefreshRavigation()
    {
        if (Application.isPlaying)
        {
            controller?.RefreshNavigation();
        }
    }
}
