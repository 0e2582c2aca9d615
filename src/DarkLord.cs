/*
 * Switches the dark lord between an idle look and a walking look by enabling one sprite and
 * animator pair and disabling the other. Start shows idle, and Activate_ starts walking.
 */
using UnityEngine;
using DG.Tweening;

public class DarkLord : MonoBehaviour
{

    public SpriteRenderer idleSprite;
    public SpriteRenderer walkingSprite;
    public Animator idleAnimator;
    public Animator walkingAnimator;

    /// <summary>
    /// StartWalking and StopWalking act only when this differs from the state asked for, so
    /// repeated calls change nothing.
    /// </summary>
    public bool isWalking;

    // Use this for initialization
    void Start()
    {
        isWalking = false;
        idleSprite.enabled = true;
        walkingSprite.enabled = false;
        idleAnimator.enabled = true;
        walkingAnimator.enabled = false;
    }

    public void Activate_()
    {
        StartWalking();
    }

    void StartWalking()
    {
        if (!isWalking)
        {
            isWalking = true;

            idleSprite.enabled = false;
            walkingSprite.enabled = true;

            idleAnimator.enabled = false;
            walkingAnimator.enabled = true;
        }
    }

    void StopWalking()
    {
        if (isWalking)
        {
            isWalking = false;

            idleSprite.enabled = true;
            walkingSprite.enabled = false;

            idleAnimator.enabled = true;
            walkingAnimator.enabled = false;
        }
    }

}
