/*
 * Turns off the hero's input and turns it back on after time, through a DOTween callback.
 */
using DG.Tweening;
using UnityEngine;

public class DarkLordElevatorButton : MonoBehaviour
{

    [SerializeField]
    private float time;

    public void DeactivateInputAtTime()
    {
        Hero.instance.SetPlayerInputEnabled(false);

        DOTween.Sequence().InsertCallback(time, () => Hero.instance.SetPlayerInputEnabled(true));
    }

}
