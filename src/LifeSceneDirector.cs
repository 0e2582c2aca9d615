/*
 * Runs the life scene. It enters with a camera transition on Start. On the play event it either
 * plays the life-loss animation and then exits, or exits straight away; the exit's end always
 * calls Scene.Exit. Button interactivity follows a separate event.
 */
using UnityEngine;
using DG.Tweening;
using Com.LuisPedroFonseca.ProCamera2D;

public class LifeSceneDirector : MonoBehaviour
{
    public float showButtonsDelay = .3f;
    public float finalDelay = 1f;
    public LifeCount counter;
    public LifeCounterAnimations lifeAnimations;

    public CanvasGroup buttonsGroup;

    public bool PlayOnStart { get; set; } = true;

    private Sequence sequence;
    private ProCamera2DTransitionsFX transitionsFX;

    private ILifeSceneService Scene => Bridavia.Core.Get<ILifeSceneService>();

    void Awake ()
    {
        // Needs a ProCamera2D instance with a transitions component to exist by Awake.
        transitionsFX = ProCamera2D.Instance.GetComponent<ProCamera2DTransitionsFX>();

        Events.Subscribe<E_GoToGameplayFromLifeScene>(gameObject, OnPlayButtonPressed);
        Events.Subscribe<E_LifeSceneButtonInteractivity>(gameObject, OnInteractivityChanged);
    }

    private void OnInteractivityChanged(E_LifeSceneButtonInteractivity e)
    {
        buttonsGroup.interactable = e.enabled;
    }

    private void OnPlayButtonPressed(E_GoToGameplayFromLifeScene e)
    {
        // Set before either branch, so both paths end in Scene.Exit.
        transitionsFX.OnTransitionExitEnded = Scene.Exit;

        if (e.decreaseCounter)
		{
            DoAnimation();

            // The exit comes after the decrease and finalDelay; with a 0.5 s shake and a 1 s
            // delay, the exit starts about 1.5 s after the press.
            sequence.AppendCallback(transitionsFX.TransitionExit);
        }
		else
        	transitionsFX.TransitionExit();
    }

    void Start ()
    {
		transitionsFX.TransitionEnter();
	}

    /// <summary>
    /// Each call replaces the sequence field with a new sequence.
    /// </summary>
    void DoAnimation()
    {
        sequence = DOTween.Sequence();

        sequence
            .Append(lifeAnimations.DecreaseLife());

        sequence.AppendInterval(finalDelay);
    }
}
