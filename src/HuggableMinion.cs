/*
 * A huggable that always allows hugs and never passes obstacles. Hugging loads its configured
 * ending immediately unless that ending is None.
 */
using UnityEngine;

public class HuggableMinion : MonoBehaviour, IHuggable
{
    public EndingTypes hugEndingType = EndingTypes.None;
    public GameObject hugTarget 
    { 
        get
        {
            return gameObject;
        }
    }

    public void Hug()
    {
        if (hugEndingType != EndingTypes.None)
        {
            GameplayDirector.LoadEnding(hugEndingType, 0f);
        }
    }

    public bool IsHugEnabled { get { return true; } }

    public bool CanPassObstacles
    {
        get { return false; }
    }
}
