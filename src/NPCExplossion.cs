/*
 * Plays the fire particles one second after the game-destroy event arrives.
 */
using DG.Tweening;
using UnityEngine;

public class NPCExplossion : MonoBehaviour
{
    public ParticleSystem fireParticles;

    private void Awake()
    {
        Events.Subscribe<E_DestroyGame>(gameObject, OnGameDestroy);
    }

    private void OnGameDestroy(E_DestroyGame e)
    {
        Sequence s = DOTween.Sequence();
        s.AppendInterval(1f);
        s.AppendCallback(delegate
        {
            fireParticles.Play();
        });
    }
}
