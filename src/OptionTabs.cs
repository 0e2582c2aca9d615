/*
 * Tab strip that owns every child OptionTabElement in sibling order, shows one tab at a time and
 * wraps all indices with Mathf.Repeat. It links each active header's left and right neighbours
 * past hidden ones. When the strip itself is selected, it passes selection a frame later to the
 * current tab or the first visible one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System;

public class OptionTabs : Selectable
{
    [SerializeField] int firstSelected;
    [SerializeField] Sprite tabActiveSprite;
    [SerializeField] Sprite tabInactiveSprite;

    public int CurrentSeletedTab { get; private set; }

    readonly List<OptionTabElement> tabs = new List<OptionTabElement>();

    protected override void Awake()
    {
        if (Application.isPlaying == true)
        {
            GetTabs();
        }
    }

    /// <summary>
    /// Only active headers get links; each also refreshes its down link into its own panel.
    /// </summary>
    public void RefreshNavigation()
    {
        OptionTabElement tab;
        for (int i = 0; i < tabs.Count; i++)
        {
            tab = tabs[i];

            if(tab.gameObject.activeSelf)
            {
                tab.leftSelectable = GetSelectable(i, (x) => x - 1);
                tab.rightSelectable = GetSelectable(i, (x) => x + 1);

                tab.RefreshDownSelectable();
            }
        }
    }

    /// <summary>
    /// Steps with wrapping until it reaches an active tab or the start index again. With 4 tabs,
    /// index 3 and +1 tries 0, then 1 if 0 is hidden; with no other active tab it returns
    /// tabs[index].
    /// </summary>
    private OptionTabElement GetSelectable(int index, Func<int, int> operation)
    {
        int newIndex = index;
        OptionTabElement tab;
        do
        {
            newIndex = GetRepeatedIndex(
                operation.Invoke(newIndex)
            );

            tab = tabs[newIndex];
        }
        while (tab.gameObject.activeSelf == false && newIndex != index);

        return tab;
    }

    protected override void Start()
    {
        base.Start();
        DisplayTab(firstSelected);
    }

    void GetTabs()
    {
        OptionTabElement newTab;

        foreach (Transform child in transform)
        {
            newTab = child.GetComponent<OptionTabElement>();
            tabs.Add(newTab);
        }
    }

    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);

        StartCoroutine(SelectCurrentTab());
    }

    IEnumerator SelectCurrentTab()
    {
        // Waits a frame because the event system rejects a new selection while this OnSelect is
        // still being handled.
        yield return null;
        
        bool currentTabEnabled = tabs[CurrentSeletedTab].gameObject.activeSelf;
        if (currentTabEnabled == false)
        {
            RefreshNavigation();
        }

        // Otherwise the first visible tab.
        var finalTab = currentTabEnabled ? tabs[CurrentSeletedTab] : GetSelectable(tabs.Count - 1, (x) => x + 1);

        EventSystem.current.SetSelectedGameObject(finalTab.gameObject);
    }

    /// <summary>
    /// Tab 5 with 3 tabs wraps to 2; tab 2 shows its content with the active sprite and all others
    /// are hidden.
    /// </summary>
    public void DisplayTab(int tab)
    {
        var repeatedIndex = GetRepeatedIndex(tab);

        foreach (OptionTabElement t in tabs)
        {
            SetTabActive(t, repeatedIndex == t.TabNumber);
        }

        CurrentSeletedTab = repeatedIndex;
    }

    public void SelectTab(int tab)
    {
        tabs[GetRepeatedIndex(tab)].Select();
    }

    void SetTabActive(OptionTabElement t, bool active)
    {
        t.DisplayTab(active);
        t.Sprite = (active) ? tabActiveSprite : tabInactiveSprite;
    }

    int GetRepeatedIndex(int tab)
    {
        return (int)Mathf.Repeat(tab, tabs.Count);
    }
}
