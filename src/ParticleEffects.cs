/*
 * Turns hero particle effects on and off from E_ParticleFX events. Every event records its type as
 * active or inactive in a set. Water and lava types also start or stop their own particle system.
 * Lava immersion particles play only for the super form. The Blood type has no system of its own.
 * Instead it makes each footstep emit blood while active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ParticleEffects : MonoBehaviour
{

    #region variables
    //The start of every List<ParticleSystems> needs to start with the most external
    //ParticleSystems as the inner ones will get the ParticleSystem activated wrongly.
    public List<ParticleSystem> bloodSplatParticles = new List<ParticleSystem>();

    public ParticleSystem splashWater;
    public ParticleSystem inWater;

    public ParticleSystem splashLava;
    public ParticleSystem inLava;

    /// <summary>
    /// Types whose most recent event had play true. Duplicate plays count once, and a single stop
    /// clears the type.
    /// </summary>
    private HashSet<ParticlesType> particlesActivated;

    private IEventService eventService;

    #endregion  


    #region Properties
    private Hero Hero => Hero.instance;
    #endregion

    #region Monobehaviour
    private void Awake()
    {
        particlesActivated = new HashSet<ParticlesType>();
        eventService = Bridavia.Core.Get<IEventService>();  
    }

    private void Start()
    {
        // Subscribed in Start, after Awake has fetched the event service.
        eventService.Subscribe<E_ParticleFX>(gameObject, ParticlesEventHandler);
    }
    #endregion

    #region Public Methods
    public void PlayFootstepBloodParticles()
    {
        // Each blood system emits one particle per footstep. With three systems, one step gives
        // three particles.
        if(particlesActivated.Contains(ParticlesType.Blood))
        {
            foreach (var particle in bloodSplatParticles)
            {
                particle.Emit(1);
            }
        }
    }
    #endregion

    private void ParticlesEventHandler(E_ParticleFX pfxEvent)
    {
        // Recorded before the switch, so types without a particle system, such as Blood, still
        // change state.
        SetParticles(pfxEvent.type, pfxEvent.play);

        switch (pfxEvent.type)
        {
            case ParticlesType.InWater:
                PlayParticles(inWater, pfxEvent.play);
                break;
            case ParticlesType.SplashWater:
                PlayParticles(splashWater, pfxEvent.play);
                break;
            case ParticlesType.InLava:
                // Other hero forms get no immersion particles in lava, though the type is still
                // recorded.
                if (Hero.instance.isSuperLonk)
                    PlayParticles(inLava, pfxEvent.play);
                break;
            case ParticlesType.SplashLava:
                PlayParticles(splashLava, pfxEvent.play);
                break;
            default:
                break;
        }
    }
    private void SetParticles(ParticlesType type, bool activated)
    {
        
        if (activated)
        {
            particlesActivated.Add(type);
        }
        else
        {
            particlesActivated.Remove(type);
        }
    }

    private void PlayParticles(List<ParticleSystem> particleSystems, bool play = true)
    {
        foreach (ParticleSystem particleSystem in particleSystems)
        {
            PlayParticles(particleSystem, play);
        }
    }
    /// <summary>
    /// Shared by both overloads, so start and stop behave the same whether one system is given or a
    /// list.
    /// </summary>
    private void PlayParticles(ParticleSystem particleSystem, bool play = true)
    {
        if(play)
        {
            particleSystem.Play();
        }
        else
        {
            particleSystem.Stop();
        }
    }
}
