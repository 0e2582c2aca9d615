/*
 * On E_TriggerRespawnCinematic, hides the hero and plays the CinematicManager on this same object,
 * which is looked up at each event.
 */
using UnityEngine;

public class RespawnCinematicBehaviour : MonoBehaviour
{
    private void Awake()
    {
        Bridavia.Core.Get<IEventService>().Subscribe<E_TriggerRespawnCinematic>(gameObject, PlayRespawnCinematic);
    }

    private void PlayRespawnCinematic(E_TriggerRespawnCinematic e)
    {
        Hero.instance.Visible = false;
        GetComponent<CinematicManager>().Play();
    }
}
