/*
 * Plays the princess's entry line and the attack sound from two public methods. Each method is
 * guarded by its own flag, so it runs at most once per component instance.
 */
using DG.Tweening;
using I2.Loc;
using UnityEngine;

public class KillOtherLonkCinematicAnimationEvents : MonoBehaviour
{
    [SerializeField] private LocalizedString enterDialog;
    [SerializeField] GameObject princess;
    [SerializeField] AudioSource chat;
    [SerializeField] AudioSource attack;

    [SerializeField] private float showingDialogTime = 6f;
    
    bool princessEnterTriggered;
    bool attackStarted;

    public void TriggerPrincessEnterDialog()
    {
        if (!princessEnterTriggered)
        {
            princessEnterTriggered = true;
            
            WithoutTimeReadingChatData chatData = new WithoutTimeReadingChatData(princess, enterDialog, false);
        
            ChatManager.DisplayMessage(chatData);
        
            // A DOTween callback hides the message after showingDialogTime seconds (6 by default).
            // The same chatData object is passed to both DisplayMessage and HideMessage.
            DOTween.Sequence().InsertCallback(showingDialogTime , () => { ChatManager.HideMessage(chatData); });

            chat?.Play();
        }
        
    }

    public void AttackStarted()
    {
        if (!attackStarted)
        {
            attackStarted = true;
            
            // A second call does nothing because attackStarted stays true.
            attack.Play();
        }
    }
}
