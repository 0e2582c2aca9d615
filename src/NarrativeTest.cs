/*
 * Debug helper: Test sends its text as an E_Narrate event, and each E_NarrationFinished event
 * after Start is logged.
 */
using UnityEngine;

public class NarrativeTest : MonoBehaviour
{
    [TextArea]
    public string text;

    public float startDelay = 2;
    public float endDelay = 3;

    void Start()
    {
        Bridavia.Core.Get<IEventService>().Subscribe<E_NarrationFinished>(gameObject, OnNarrationFinished);
    }

    void Test()
    {
        Bridavia.Core.Get<IEventService>().Trigger(new E_Narrate() { text = text });
    }

    void OnNarrationFinished(E_NarrationFinished e)
    {
        Debug.Log("Narration finished");
    }
}
