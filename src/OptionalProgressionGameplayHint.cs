/*
 * Recolors its sprite once every listed optional progression id is unlocked. It checks at Start
 * and again on each progression value change.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class OptionalProgressionGameplayHint : MonoBehaviour
{
    public Color unlockedColor;
    public List<string> ids;

    private SpriteRenderer renderer;

    private IOptionalProgressionService OptionalProgression => Bridavia.Core.Get<IOptionalProgressionService>();
    private IProgressionService ProgressionService => Bridavia.Core.Get<IProgressionService>();

    private void Awake()
    {
        renderer = GetComponent<SpriteRenderer>();

        // Subscribed in Awake and removed in OnDestroy, so the service holds no handler for a
        // destroyed hint.
        ProgressionService.onProgressionValueChanged += Refresh;
    }

    private void Start()
    {
        Refresh();
    }

    private void OnDestroy()
    {
        ProgressionService.onProgressionValueChanged -= Refresh;
    }

    /// <summary>
    /// The int parameter only matches the event's signature and is not read. An empty ids list
    /// counts as all unlocked. The color is never set back, so once recolored the hint stays that
    /// way.
    /// </summary>
    private void Refresh(int value = -1)
    {
        bool unlocked = true;
        for (int i = 0; i < ids.Count; i++)
        {
            if (!OptionalProgression.IsUnlocked(ids[i]))
            {
                unlocked = false;
                break;
            }
        }

        if (unlocked)
        {
            renderer.color = unlockedColor;
        }
    }
}
