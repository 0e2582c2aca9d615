/*
 * Tracks which child WhistlePedestal is the active respawn pedestal, identified by child index. On
 * an activation event the previous pedestal is marked unused and the new one used. A deactivation
 * event clears it and removes the session respawn. SetBrokenPedestals and SetAllPedestalsBroken
 * break pedestals by index.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto.Services;

public class PedestalManager : MonoBehaviour
{
    private static PedestalManager instance;

    AudioSource pedestalSound;

    void Awake ()
    {
        instance = this;

        pedestalSound = GetComponent<AudioSource>();

        IEventService events = Bridavia.Core.Get<IEventService>();
        events.Subscribe<E_DeactivateCurrentPedestal>(gameObject, DeactivateCurrentPedestal);
        events.Subscribe<E_WhistlePedestalActivated>(gameObject, OnWhistleAltarActivated);
    }

    private void OnWhistleAltarActivated(E_WhistlePedestalActivated e)
    {
        // -1 means no pedestal is active.
        if (currentPedestal >= 0)
            SetPedestalUsed(currentPedestal, false);

        SetPedestalUsed(e.id);
        // Ids are child indices, so an id outside the child range makes GetChild throw.
        currentPedestal = e.id;

        if (e.playSound)
            pedestalSound.Play();
    }

    /// <summary>
    /// Starts at -1, meaning no pedestal is active yet.
    /// </summary>
    int currentPedestal = -1;

    private void SetPedestalUsed (int id, bool used = true)
    {
        transform.GetChild(id).GetComponent<WhistlePedestal>().SetPedestalUsed(used);
    }

    public static void SetBrokenPedestals (List<int> pedestals)
    {
        foreach (int p in pedestals)
        {
            // With no instance, every index is skipped.
            if (instance != null)
                instance.SetPedestalBroken(p);
        }
    }

    private void Activate_()
    {
        SetAllPedestalsBroken();
    }

    public void SetAllPedestalsBroken ()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            SetPedestalBroken(i);
        }

        // Resetting to -1 means a later deactivation event neither touches a broken pedestal nor
        // removes the respawn.
        currentPedestal = -1;
    }

    private void SetPedestalBroken(int pedestal)
    {
        GetPedestal(pedestal).SetPedestalBroken();
    }

    private WhistlePedestal GetPedestal(int pedestal)
    {
        return transform.GetChild(pedestal).GetComponent<WhistlePedestal>();
    }

    private void SetPedestalDeactivated(int id)
    {
        GetPedestal(id).SetPedestalUsed(false);
    }

    private void DeactivateCurrentPedestal(E_DeactivateCurrentPedestal e)
    {
        if (currentPedestal >= 0)
        {
            SetPedestalDeactivated(currentPedestal);
            currentPedestal = -1;

            // Only reached when a pedestal was active, so the respawn is removed at most once per
            // activation.
            Bridavia.Core.Get<ISessionService>().RemoveRespawn();
        }
    }
}
