using DG.Tweening;
using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// The covers that hide the level's secret places: shown opaque, hidden transparent, fading over
/// fadeTime unless immediate.
/// </summary>
[RequireComponent(typeof(Tilemap))]
public class TilemapCoversManager : MonoBehaviour
{
    [SerializeField] private float fadeTime = 0.5f;

    private Tilemap tilemap;

    private void Awake()
    {
        tilemap = GetComponent<Tilemap>();
    }

    public void Show(bool show, bool immediate)
    {
        float alpha = show ? 1 : 0;
        DOTween.Kill(tilemap);
        DOTween.To(() => tilemap.color.a, a => tilemap.color = new Color(1, 1, 1, a), alpha, immediate ? 0 : fadeTime).SetTarget(tilemap);
    }
}
