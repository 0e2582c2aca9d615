/*
 * Holds one selectable option: a label from literal text or a localization term, typed payload
 * values and a selection event, with equality and hashing both keyed on that label.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using I2.Loc;

[Serializable]
public class OptionElement
{
    public string text = "";
    public const string KEY_PREFIX = "[KEY]/";
    public LocalizedString localizedText;
    public string Text
    {
        get
        {
            // Any non-empty literal text wins; otherwise the term is prefixed, so term "Menu/Play"
            // yields "[KEY]/Menu/Play".
            if(text != "")
            {
                return text;
            }

            return KEY_PREFIX + localizedText.mTerm;
        }
    }
    public string stringValue;
    public bool boolValue;
    public float floatValue;
    public int intValue;

    public UnityEvent onOptionSelected;

    public override bool Equals(object obj)
    {

        OptionElement otherOption = obj as OptionElement;

        return otherOption != null 
                && Text == otherOption.Text;
    }

    public override int GetHashCode()
    {
        // Hashing the same Text that Equals compares keeps equal options in the same hash bucket.
        return -764207634 
            + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(Text);
    }
}
