/*
 * Requires a SpriteRenderer on its object and logs a warning that the component is deprecated when
 * it awakes.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteModeableComponent : MonoBehaviour
{
    private SpriteRenderer renderer;
    private Animator animator;
    private SpriteModService mods => Bridavia.Core.Get<SpriteModService>();

    private void Awake()
    {
        Debug.LogWarning("Using deprecated sprite modeable component");
    }

    private void LateUpdate()
    {
    }
}
