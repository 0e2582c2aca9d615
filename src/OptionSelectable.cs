/*
 * A horizontal option picker built on Selectable: left and right arrow buttons, or left and right
 * navigation, step a wrapping index through a list of OptionElement entries and show the chosen
 * entry's text. Initialization runs once, on Start or on the first SetElement call, whichever
 * comes first, and subclasses fill the list through InitializeOptionList. Selecting the control
 * shows the arrows and turns the label yellow; deselecting hides them and turns it white. A
 * pointer deselect that lands on one of its own arrows is undone in Update, which reselects the
 * control a frame later.
 */
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OptionSelectable : Selectable
{
    #region Serialized Fields

    [SerializeField] private UnityEngine.UI.Button left;
    [SerializeField] private UnityEngine.UI.Button right;
    [SerializeField] private TMPro.TextMeshProUGUI optionSelectedText;
    [SerializeField] private TMPro.TextMeshProUGUI optionText;
    [Space]
    [SerializeField] private int initialElement = 0;

    [SerializeField]
    protected List<OptionElement> elements = null;

    #endregion

    #region Fields
    /// <summary>
    /// Index into elements. SetElement wraps it into 0..Count-1, or sets it to -1 when the list is
    /// empty.
    /// </summary>
    private int currentIndex;
    /// <summary>
    /// Set by OnDeselect when focus moved to one of the arrows; Update consumes it and reselects
    /// this control.
    /// </summary>
    private bool clickedElement = false;
    private Localize localizedValueComponent;
    private static ILocalizationService localization;
    /// <summary>
    /// Set at the start of TryInitialize so that the nested SetElement call inside it does not run
    /// initialization again.
    /// </summary>
    private bool initialized = false;
    private bool selected;
    #endregion

    #region Events
    private EventSystem eventSystem { get { return EventSystem.current; } }
    public OptionElementUnityEvent onValueChanged;
    public OptionElementUnityEvent onDeselected;
    #endregion

    #region Properties
    /// <summary>
    /// Returns null, after logging, when the list is missing or empty, and also when currentIndex
    /// is out of range, so callers of this and both events must handle null.
    /// </summary>
    public OptionElement CurrentElement
    {
        get
        {
            if (this.elements == null || this.elements.Count == 0)
            {
                if (this != null && gameObject != null)
                {
                    Debug.Log("Elements not populated " + gameObject.name, gameObject);
                }
                else
                {
                    Debug.Log("Gameobject doesn't exist.");
                }

                return null;
            }

            if (this.currentIndex >= 0 && this.currentIndex < this.elements.Count)
            {
                return this.elements[this.currentIndex];
            }

            return null;
        }
    }

    /// <summary>
    /// Gets or sets if this element is selected.
    /// </summary>
    public bool Selected
    {
        get { return selected; }
        // The arrows are toggled only when the value actually changes, but the label colour is
        // reapplied on every assignment.
        private set
        {
            if (value != this.selected)
            {
                this.selected = value;
                this.ActiveButtons(this.selected);
            }

            optionText.color = this.selected ? Color.yellow : Color.white;
        }
    }

    public int InitialElement
    {
        get => initialElement;
        set => initialElement = value;
    }

    #endregion

    #region Private methods
    protected override void Awake()
    {
        base.Awake();

        // The service is static, so the first instance that wakes while playing fetches it for all
        // later instances.
        if (Application.isPlaying && localization == null)
        {
            localization = Bridavia.Core.Get<ILocalizationService>();
        }
    }

    protected override void Start()
    {
        base.Start();

        if (Application.isPlaying)
        {
            TryInitialize();
        }
    }

    /// <summary>
    /// The list is filled before initialElement is applied so that SetElement indexes a populated
    /// list. An initialElement of 0 leaves currentIndex at 0 without calling SetElement, so no text
    /// change and no events happen.
    /// </summary>
    void TryInitialize()
    {
        if (!initialized)
        {
            this.initialized = true;
            this.InitializeOptionList(elements);
            localizedValueComponent = this.optionSelectedText.GetComponent<Localize>();
            if (initialElement > 0) this.SetElement(initialElement);

            AddListeners();
            // selected already starts false, so this only sets the label to white; the arrows keep
            // their authored active state until the first selection.
            Selected = false;
        }
    }

    protected virtual void InitializeOptionList(List<OptionElement> elements) { }

    void AddListeners()
    {
        // Left steps the index down and right steps it up, and both wrap around through
        // GetBoundsIndex.
        left.onClick.AddListener(() =>
        {
            this.MoveArrow(true);
        });

        right.onClick.AddListener(() =>
        {
            this.MoveArrow(false);
        });
    }

    public void Update()
    {
        // If it was changed the colour by a click
        if (clickedElement)
        {
            StartCoroutine(this.SelectThis());
            clickedElement = false;
        }
    }
    #endregion

    #region Overrided methods

    /// <summary>
    /// Left and right moves are sent to the arrow buttons as submit events, which a Button treats
    /// as a click. The base call still handles normal navigation to neighbouring selectables.
    /// </summary>
    public override void OnMove(AxisEventData eventData)
    {
        base.OnMove(eventData);

        switch (eventData.moveDir)
        {
            case MoveDirection.Left:
                ExecuteEvents.Execute(this.left.gameObject, new BaseEventData(this.eventSystem), ExecuteEvents.submitHandler);
                break;
            case MoveDirection.Right:
                ExecuteEvents.Execute(this.right.gameObject, new BaseEventData(this.eventSystem), ExecuteEvents.submitHandler);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// When is selected change de colour to see it.
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);

        this.Selected = true;
    }

    /// <summary>
    /// When is deselected, restore the colour.
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnDeselect(BaseEventData eventData)
    {
        base.OnDeselect(eventData);

        // Only a pointer deselect that lands on an arrow keeps the highlight. Every other deselect
        // clears it. onDeselected fires in both cases.
        if (eventData is PointerEventData)
        {
            GameObject pointerGO = (eventData as PointerEventData).pointerCurrentRaycast.gameObject;

            if (pointerGO != null && IsButtonClicked(pointerGO.GetInstanceID()))
                clickedElement = true;
            else
                Selected = false;
        }
        else
        {
            this.Selected = false;
        }
        onDeselected.Invoke(CurrentElement);
    }

    /// <summary>
    /// Only the arrow GameObjects themselves match; a raycast that hits a child of an arrow does
    /// not.
    /// </summary>
    private bool IsButtonClicked(int clickedInstanceID)
    {
        return (clickedInstanceID == left.gameObject.GetInstanceID() || clickedInstanceID == right.gameObject.GetInstanceID());
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Change the value changing the currentIndex in case it's possible, is not returns false
    /// </summary>
    /// <param name="index"></param>
    public bool SetElement(int index, bool preventInvoke = false)
    {
        // The requested index is wrapped, and the method returns true only if no wrapping was
        // needed. With 3 elements, SetElement(4) selects index 1 and returns false, and
        // SetElement(-1) selects index 2 and returns false. onOptionSelected on the element runs
        // even when preventInvoke is true.
        TryInitialize();

        currentIndex = GetBoundsIndex(index);

        if (currentIndex != -1)
        {
            this.ChangeText();

            if (!preventInvoke)
                this.onValueChanged.Invoke(this.CurrentElement);

            if (this.CurrentElement != null && this.CurrentElement.onOptionSelected != null)
                this.CurrentElement.onOptionSelected.Invoke();
        }

        return currentIndex == index;
    }
    /// <summary>
    /// Update the text of value
    /// </summary>
    private void ChangeText()
    {
        // Text containing KEY_PREFIX is a localization term: every occurrence of the prefix is
        // removed and the rest is handed to the Localize component. Otherwise the text is shown
        // literally.
        string text = elements[currentIndex].Text;
        if (text.Contains(OptionElement.KEY_PREFIX))
        {
            localizedValueComponent.Term = text.Replace(OptionElement.KEY_PREFIX, "");
        }
        else
            this.optionSelectedText.text = elements[currentIndex].Text;
    }

    /// <summary>
    /// Change the value selecting an element currentIndex in case it's possible, is not returns false
    /// </summary>
    /// <param name="element"></param>
    public bool SetElement<T>(T element, bool preventInvoke = false)
    {
        // Matches on the exact static type T; any other type throws. A value not in the list makes
        // FindIndex return -1, which changes nothing and returns false.
        TryInitialize();
        Type elementType = typeof(T);

        if (elementType.Equals(typeof(int)))
        {
            // Boxing to object lets the generic T be cast to the concrete type that was just
            // checked.
            return SetFoundElement(this.elements.FindIndex((elem) => elem.intValue == (int)((object)element)), preventInvoke);
        }
        else if (elementType.Equals(typeof(float)))
        {
            return SetFoundElement(this.elements.FindIndex((elem) => elem.floatValue == (float)((object)element)), preventInvoke);
        }
        else if (elementType.Equals(typeof(string)))
        {
            return SetFoundElement(this.elements.FindIndex((elem) => elem.stringValue == (string)((object)element)), preventInvoke);
        }
        else if (elementType.Equals(typeof(bool)))
        {
            return SetFoundElement(this.elements.FindIndex((elem) => elem.boolValue == (bool)((object)element)), preventInvoke);
        }
        throw new Exception(string.Format("The type {0} is not difined in OptionElement class", elementType.ToString()));
    }

    /// <summary>
    /// A -1 from FindIndex must stop here, because SetElement would wrap -1 to the last element.
    /// </summary>
    bool SetFoundElement(int index, bool preventInvoke) => index != -1 && SetElement(index, preventInvoke);

    /// <summary>
    /// Writes the label directly without changing currentIndex, so the next ChangeText overwrites
    /// it.
    /// </summary>
    public void SetValueText(string text)
    {
        this.optionSelectedText.text = text;
    }

    /// <summary>
    /// Moving the option
    /// </summary>
    /// <param name="toLeft"></param>
    private void MoveArrow(bool toLeft)
    {
        // This relies on wrapping: moving left from index 0 asks for -1, which becomes Count-1.
        if (toLeft)
            this.SetElement(this.currentIndex - 1);
        else
            this.SetElement(this.currentIndex + 1);
    }

    #endregion
    /// <summary>
    /// Activate or desactivate buttons, when you are not in this option it has to be hidden.
    /// </summary>
    /// <param name="active"></param>
    private void ActiveButtons(bool active = true)
    {
        left.gameObject.SetActive(active);
        right.gameObject.SetActive(active);
    }

    #region Utils
    /// <summary>
    /// Clearing the selection first makes the reselect a real selection change, so OnSelect runs
    /// again and sets Selected to true. The one-frame wait separates the two changes.
    /// </summary>
    IEnumerator SelectThis()
    {
        this.eventSystem.SetSelectedGameObject(null);

        yield return null;

        this.eventSystem.SetSelectedGameObject(this.gameObject);
    }

    /// <summary>
    /// Mathf.Repeat wraps in both directions. With Count 3, -1 gives 2, 3 gives 0 and 5 gives 2.
    /// </summary>
    int GetBoundsIndex(int index)
    {
        if (elements.Count == 0) return -1;
        return (int)Mathf.Repeat(index, elements.Count);
    }
    #endregion
}
