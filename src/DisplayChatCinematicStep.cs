/*
 * Shows a localized chat message for a fixed time. A DOTween sequence displays the message, waits
 * time seconds, then hides the chat and marks the step done.
 */
using System;
using DG.Tweening;
using I2.Loc;
using UnityEngine;

[System.Serializable]
public class DisplayChatCinematicStep : CinematicStepBase {
    [SerializeField]
    private float time;
    [SerializeField]
    private GameObject requester;
    [SerializeField]
    private LocalizedString message;

    private bool done;

    public override bool IsDone() {
        return done;
    }

    public override void RunStep(CinematicManager manager) {
        Sequence sequence = DOTween.Sequence();
        sequence.AppendCallback(delegate {
            // With no requester set, the message is attached to the hero.
            ChatManager.DisplayMessage(new WithoutTimeReadingChatData(requester == null ? Hero.instance.gameObject : requester, message, false));
        })
            .AppendInterval(time)
            .OnComplete(delegate {
                ChatManager.HideMessage(null);
                done = true;
            });
    }
}
