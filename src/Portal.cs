/*
 * Teleports the hero to `destination` when the player interacts while standing in this portal's
 * trigger. Access is shut off for good once an `E_ShotgunPicked` or `E_EndingTriggered` event
 * arrives. A teleport runs in three steps. First it plays the sound, blocks pausing and input,
 * hides the camera zone and starts the camera exit transition. After 0.5 s it moves the hero and
 * starts the camera enter transition, then waits another 0.5 s. Finally it restores pause, input,
 * the camera zone and automatic room activation.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using I2.Loc;
using System.Collections;
using UnityEngine;

public class Portal : MonoBehaviour, IInteractable
{
    public string centerOnRoom = "";
    public Transform destination;
    ProCamera2DRooms rooms;
    AudioSource audioSource;
    bool hasAccess = true;

    public bool IsInteractionAvailable => hasAccess;

    private void Awake()
    {
        Events.Subscribe<E_ShotgunPicked>(gameObject, DeactivateAccess);
        Events.Subscribe<E_EndingTriggered>(gameObject, DeactivateAccess);
        rooms = ProCamera2D.Instance.GetComponent<ProCamera2DRooms>();
        audioSource = GetComponent<AudioSource>();
    }

    private void DeactivateAccess()
    {
        hasAccess = false;
        // Clears the hero's current interactable at once, so the hero cannot use the portal even
        // while still standing inside the trigger.
        Hero.instance.Interactable = null;
    }

    public void Interact()
    {
        StartCoroutine(Teleporting());
    }

    public void OnTriggerStay2D(Collider2D collision)
    {
        // Runs every physics step while the hero overlaps, so the portal becomes the hero's
        // interactable again as soon as access allows.
        if (IsInteractionAvailable && collision.gameObject == Hero.instance.gameObject)
            Hero.instance.Interactable = this;
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
       // After `DeactivateAccess` this does nothing, since that method has already cleared the
       // interactable.
       if (IsInteractionAvailable && collision.gameObject == Hero.instance.gameObject)
            Hero.instance.Interactable = null;
    }

    #region Teleport

    IEnumerator Teleporting()
    {
        BeforeTeleport();
        yield return Teleport();
        AfterTeleport();
    }

    void BeforeTeleport()
    {
        if (audioSource != null)
            audioSource.Play(); 
        GameplayDirector.instance.PauseDisabled = true;
        Hero.instance.InputState = HeroInputState.Disabled;
        Events.Trigger(new E_VisibleCameraZone { visible = false });
        Events.Trigger(new E_CameraTransitionExit());
    }

    IEnumerator Teleport()
    {
        yield return new WaitForSeconds(0.5f); 
        Hero.instance.transform.position = destination.position;
        Events.Trigger(new E_CameraTransitionEnter
        {
            OnTransitionEnterStarted = () =>
            {
                // An empty `centerOnRoom` skips room forcing, and the camera keeps its normal room
                // handling.
                if (centerOnRoom.Length > 0)
                {
                    // Automatic activation stays off until `AfterTeleport` turns it back on,
                    // whether or not a room was forced here.
                    rooms.AutomaticRoomActivation = false;
                    rooms.EnterRoom(centerOnRoom, false);
                }
            }
        });
        yield return new WaitForSeconds(0.5f);
    }

    void AfterTeleport()
    {
        GameplayDirector.instance.PauseDisabled = false;
        Events.Trigger(new E_VisibleCameraZone { visible = true });
        rooms.AutomaticRoomActivation = true;
        Hero.instance.InputState = HeroInputState.Enabled;
    }

    #endregion
}
