/*
 * Derives the ending type from the sibling position: index 0 maps to enum value 1, and index 1 to
 * value 2.
 */
using UnityEngine;

public class EndingPositionMarker : MonoBehaviour
{
    public bool undefindedPosition = false;
    public EndingTypes endingType;
    
    public void UpdateEndingType()
    {
        var index = transform.GetSiblingIndex() + 1;
        endingType = (EndingTypes)index;
    }
}
