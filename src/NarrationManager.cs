/*
 * Narrations wait in a queue and run one at a time: Enqueue starts one only when idle, and the
 * fade-out callback in Vanish releases the busy flag and pulls the next. The Secuential timer, the
 * input poll in Update, E_VanishNarration and the option buttons all end a narration through
 * Vanish.
 */
using System.Collections.Generic;
using Bridavia;
using DG.Tweening;
using Com.LuisPedroFonseca.ProCamera2D;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the narrations of E_Narrate one after another: the header and text fade in, stay and fade
/// out, then E_NarrationFinished is raised. A Secuential narration stays its reading time (or
/// overrideStayTime), an EndOnInput one until any input, a WithEvents one until E_VanishNarration.
/// With forceOptions the interactions show as option buttons, and choosing one ends it.
/// </summary>
public class NarrationManager : MonoBehaviour
{
    [SerializeField] private CanvasGroup panel;
    [SerializeField] private TextMeshProUGUI header;
    [SerializeField] private TextMeshProUGUI text;
    [SerializeField] private GameObject interaction;
    /// <summary>
    /// ShowOptions indexes these directly, so a narration needs no more interactions than there are
    /// buttons.
    /// </summary>
    [SerializeField] private Button[] optionButtons = new Button[0];
    [SerializeField] private float fadeTime = .25f;
    /// <summary>
    /// Stay time is text length times this, but at least minStayTime: 100 characters give 6
    /// seconds, 20 characters give 1.2, raised to 2.
    /// </summary>
    [SerializeField] private float secondsPerCharacter = .06f;
    [SerializeField] private float minStayTime = 2f;

    private readonly Queue<E_Narrate> queue = new Queue<E_Narrate>();
    private E_Narrate current;
    /// <summary>
    /// True from ShowNext until the fade-out finishes, so a narration enqueued during a fade-out
    /// waits in the queue.
    /// </summary>
    private bool busy;
    /// <summary>
    /// Set only once the fade-in ends, so input pressed during the fade-in does not end an
    /// EndOnInput narration.
    /// </summary>
    private bool shown;
    private IInputService input;

    private void Awake()
    {
        input = Core.Get<IInputService>();
        panel.alpha = 0f;
        interaction.SetActive(false);
        HideOptions();

        Events.Subscribe<E_Narrate>(gameObject, Enqueue);
        Events.Subscribe<E_VanishNarration>(gameObject, Vanish);
        Events.Subscribe<E_ShowInteraction>(gameObject, () => interaction.SetActive(true));
    }

    private void Update()
    {
        // Narrations with options end only from a button, never from any input.
        if (shown && current.behaviour == NarrationBehaviour.EndOnInput && !current.forceOptions && input.AnyDown)
            Vanish();
    }

    private void Enqueue(E_Narrate narrate)
    {
        queue.Enqueue(narrate);
        if (!busy)
            ShowNext();
    }

    private void ShowNext()
    {
        busy = true;
        current = queue.Dequeue();
        header.text = current.header;
        text.text = current.text;
        interaction.SetActive(current.interactionVisible);
        if (current.forceOptions)
            ShowOptions(current.narrationInteraction.GetInteractions());
        if (current.hideMapZone)
            Events.Trigger(new E_VisibleCameraZone { visible = false });
        if (current.useLetterBox)
            ProCamera2D.Instance.GetComponent<LetterboxController>().Set(true);

        // Behaviours other than a Secuential one without options get no timer and wait for input,
        // E_VanishNarration or an option.
        Sequence sequence = DOTween.Sequence().Append(panel.DOFade(1f, fadeTime)).AppendCallback(() => shown = true);
        if (current.behaviour == NarrationBehaviour.Secuential && !current.forceOptions)
            sequence.AppendInterval(StayTime(current)).AppendCallback(Vanish);
    }

    private float StayTime(E_Narrate narrate)
    {
        // A positive override wins; zero or less uses the length-based time.
        if (narrate.overrideStayTime > 0f)
            return narrate.overrideStayTime;

        return Mathf.Max(minStayTime, narrate.text.Length * secondsPerCharacter);
    }

    private void ShowOptions(NarrationInteractionData[] options)
    {
        for (int i = 0; i < options.Length; i++)
        {
            NarrationInteractionData option = options[i];
            Button button = optionButtons[i];
            button.gameObject.SetActive(true);
            button.GetComponentInChildren<TextMeshProUGUI>().text = option.text;
            // Buttons are reused, so old handlers are cleared before the new one is added.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                // The narration is vanished before the chosen option's callback runs.
                Vanish();
                option.onChosen.Invoke();
            });
        }

        if (options.Length > 0)
            optionButtons[0].Select();
    }

    private void HideOptions()
    {
        foreach (Button button in optionButtons)
            button.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fades the narration on screen out; the next one in the queue follows.
    /// </summary>
    private void Vanish()
    {
        // Does nothing when no narration is current, as after a previous Vanish.
        if (current == null)
            return;

        // Kept because current is cleared at once, while the fade-out callback still needs its
        // flags.
        E_Narrate ended = current;
        current = null;
        shown = false;
        HideOptions();
        interaction.SetActive(false);

        panel.DOFade(0f, fadeTime).OnComplete(() =>
        {
            if (ended.hideMapZone)
                Events.Trigger(new E_VisibleCameraZone { visible = true });
            if (ended.useLetterBox)
                ProCamera2D.Instance.GetComponent<LetterboxController>().Set(false);
            Events.Trigger(new E_NarrationFinished());

            busy = false;
            if (queue.Count > 0)
                ShowNext();
        });
    }
}
