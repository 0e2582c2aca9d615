using DG.Tweening;
using UnityEngine;

/// <summary>
/// The darkest minion's death show: its corpse swells and shrinks before bursting, and the dark
/// stone it held appears and floats to the middle point.
/// </summary>
public class DarkestMinionAnimations : MonoBehaviour
{
    [SerializeField] private SpriteRenderer corpse;
    [SerializeField] private ParticleSystem explosion;
    [SerializeField] private SpriteRenderer darkstone;
    [SerializeField] private Transform middlePoint;
    [SerializeField] private float shakeTime = .2f;
    [SerializeField] private float shakeScale = 1.2f;
    [SerializeField] private float darkstoneFadeTime = .5f;

    /// <summary>
    /// Each shake swells the corpse and brings it back; the explosion plays after the last one.
    /// </summary>
    public Tween ShakeCorpseAndExplode(int shakes)
    {
        Sequence sequence = DOTween.Sequence();
        for (int i = 0; i < shakes; i++)
        {
            sequence.Append(transform.DOScale(shakeScale, shakeTime * .5f));
            sequence.Append(transform.DOScale(1f, shakeTime * .5f));
        }
        sequence.Append(transform.DOScale(shakeScale, shakeTime * .5f));
        sequence.AppendCallback(explosion.Play);
        return sequence;
    }

    public void SetVisible(bool visible)
    {
        corpse.enabled = visible;
    }

    public void ShowDarkstone(Sequence sequence, bool show)
    {
        sequence.AppendCallback(() => darkstone.gameObject.SetActive(true));
        sequence.Append(darkstone.DOFade(show ? 1f : 0f, darkstoneFadeTime));
        if (!show)
            sequence.AppendCallback(() => darkstone.gameObject.SetActive(false));
    }

    public void PlaceDarkStoneOnMiddlePoint(Sequence sequence, float time)
    {
        sequence.Append(darkstone.transform.DOMove(middlePoint.position, time));
    }
}
