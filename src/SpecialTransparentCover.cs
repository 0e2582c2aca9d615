/*
 * Fades a group of child sprites through a shared `_Opacity` material value. The cover goes
 * see-through while any collider stays in its trigger and back to opaque when one exits. It is not
 * made opaque again while the hero `isSuperLonk`.
 */
using DG.Tweening;
using UnityEngine;

public class SpecialTransparentCover : MonoBehaviour
{
    public Material transparentMaterialTemplate;
    public float fadeDuration = 0.35f;
    public Ease fadeEase = Ease.OutQuad;
    
    Material materialCopy;
    SpriteRenderer[] spriteRenderers;
    /// <summary>
    /// Guards both fades, so the tween starts only on a state change rather than on every
    /// `OnTriggerStay2D` step.
    /// </summary>
    bool isOpaque;

    void OnValidate()
    {
        if (!Application.isEditor && !Application.isPlaying && materialCopy != null)
        {
            materialCopy.SetFloat("_Opacity", 0.5f);
        }
    }

    void Start()
    {
        // Each cover gets its own copy of the template, so fading one cover leaves others using
        // the same template unchanged.
        materialCopy = new Material(transparentMaterialTemplate);
        spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer sr in spriteRenderers)
        {
            sr.material = materialCopy;
            sr.color = Color.white;
        }
        // Starts the cover fading to fully opaque, unless the hero `isSuperLonk`.
        Hide();
    }

    void Hide()
    {
        if (!isOpaque && !Hero.instance.isSuperLonk)
        {
            isOpaque = true;
            DOTween.To(() => materialCopy.GetFloat("_Opacity"), x => materialCopy.SetFloat("_Opacity", x), 1f, fadeDuration).SetEase(fadeEase);
        }
    }

    void Show()
    {
        if (isOpaque)
        {
            isOpaque = false;
            DOTween.To(() => materialCopy.GetFloat("_Opacity"), x => materialCopy.SetFloat("_Opacity", x), 0f, fadeDuration).SetEase(fadeEase);
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        Show();
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        Hide();
    }
}
