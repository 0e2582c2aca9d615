using DG.Tweening;
using UnityEngine;

/// <summary>
/// Fades the dark background of the sky in and out.
/// </summary>
public class DarkBgController : MonoBehaviour
{
    public static DarkBgController instance;

    [SerializeField] private SpriteRenderer darkBackground;
    [SerializeField] private float fadeTime = 1f;

    private void Awake()
    {
        instance = this;
    }

    public void SetDarkBg()
    {
        Fade(1f);
    }

    public void SetLightBg()
    {
        Fade(0f);
    }

    private void Fade(float alpha)
    {
        darkBackground.DOKill();
        darkBackground.DOFade(alpha, fadeTime);
    }
}
