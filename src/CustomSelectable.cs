using UnityEngine.UI;

/// <summary>
/// A Selectable whose down, left and right neighbours are set from code (OptionTabs sets them on its
/// tabs), instead of being worked out from the layout.
/// </summary>
public class CustomSelectable : Selectable
{
    public Selectable downSelectable;
    public Selectable leftSelectable;
    public Selectable rightSelectable;

    public override Selectable FindSelectableOnDown() => downSelectable;
    public override Selectable FindSelectableOnLeft() => leftSelectable;
    public override Selectable FindSelectableOnRight() => rightSelectable;
}
