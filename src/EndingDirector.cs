using UnityEngine;

/// <summary>
/// Director of the ending scene. Only the part that the ending prefabs read is written yet: the
/// ending on show and how many endings stand in a row of the layout.
/// </summary>
public class EndingDirector : MonoBehaviour
{
    public static EndingDirector instance;
    public static Observable<EndingTypes> currentLoadedEnding = new Observable<EndingTypes>();

    public int itemsPerRow;

    private void Awake()
    {
        instance = this;
    }
}
