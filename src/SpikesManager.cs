/*
 * Implements the wrong-lever trap. Activate_ reveals the spike children and crushes them toward
 * the side of this object the hero stands on. It blocks hero input, and after 0.5 s loads one of
 * two endings depending on that side.
 */
using UnityEngine;
using DG.Tweening;

public class SpikesManager : MonoBehaviour
{
    public GameObject leftSpike;
    public GameObject rightSpike;

    bool activated;

    private void Activate_ ()
    {
        ActivateSpikesBody();
        // Strictly right crushes 4 units to the right and loads WrongLever2; equal or left crushes
        // to the left and loads WrongLever.
        if (Hero.instance.transform.position.x > transform.position.x)
        {
            RightCrush();
            DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
            {
                GameplayDirector.LoadEnding(EndingTypes.WrongLever2, 0f);
            });
        } else
        {
            LeftCrush();
            DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
            {
                GameplayDirector.LoadEnding(EndingTypes.WrongLever, 0f);
            });
        }
        Hero.instance.InputState = HeroInputState.Blocked;
    }

    void ActivateSpikesBody ()
    {
        ActivateBody(leftSpike);
        ActivateBody(rightSpike);
    }

    void ActivateBody (GameObject spikes)
    {
        foreach (Transform child in spikes.transform)
        {
            child.gameObject.SetActive(true);
        }
    }

    void LeftCrush ()
    {
        Crush(transform.position.x - 4);
    }

    void RightCrush ()
    {
        Crush(transform.position.x + 4);
    }

    public void Crush (float horizontalPosition)
    {
        // The flag guards only the movement; repeated calls to Activate_ still schedule an ending
        // and block input.
        if (!activated)
        {
            activated = true;
            // The spikes stop 1 unit apart around the crush point: with center x 10 and a right
            // crush, the point is 14, the left spike ends at 13.5 and the right at 14.5.
            leftSpike.transform.DOMoveX(horizontalPosition - .5f, 1f).SetEase(Ease.InBack);
            rightSpike.transform.DOMoveX(horizontalPosition + .5f, 1f).SetEase(Ease.InBack);
        }
    }
}
