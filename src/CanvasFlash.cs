/*
 * On E_DestroyGame, shows the image as transparent white, then after a one-second delay fades it
 * linearly to full opacity over fadeTime seconds.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(Image))]
public class CanvasFlash : MonoBehaviour
{
    public float fadeTime = 5f;

    Image image;

    void Awake()
    {
        image = GetComponent<Image>();
        Events.Subscribe<E_DestroyGame>(gameObject, OnDestroyGame);
    }


    void OnDestroyGame(E_DestroyGame e)
    {
        image.color = new Color(1f, 1f, 1f, 0f);
        image.enabled = true;
        image.DOFade(1.0f, fadeTime).SetEase(Ease.Linear).SetDelay(1.0f);
    }
}
