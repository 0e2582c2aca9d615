/*
 * Shows one speech balloon at a time, with a portrait and a two-layer line running from the
 * speaking object to the balloon, and hides it once its reading time has passed. Callers use the
 * static DisplayMessage and HideMessage, which reach the single instance. One DOTween sequence
 * field drives each show or hide, and starting a new one completes the running one first.
 * LateUpdate places the line every frame from lineOrigin and lineFillAmount, which the tweens
 * change. A chronometer restarted on each display lets a hide request wait until the message has
 * been up for its TimeReading.
 */
using System;
using Bridavia;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChatManager : MonoBehaviour
{
    public LineRenderer lineRenderer;
    public LineRenderer lineRendererBack;
    public Image chatImage;
    public Image chatPortrait;
    public TextMeshProUGUI text;
    public TwitchEmoteText emoteText;

    /// <summary>
    /// Set in both Awake and Start; the static entry points return early while it is null.
    /// </summary>
    public static ChatManager instance;
    private bool displaying = false;
    private GameObject lineOrigin;
    private Camera mainCamera;
    private Sequence sequence;
    private Sequence hideTimeout;

    private Chronometer timeReading;

    public Transform baloonLineInit;

    public float frontLineOffset;

    private int lastRequester;

    private ChatData currentChat;

    /// <summary>
    /// Line widths are stored as a ratio to the camera's orthographic size, so PlaceLine can keep
    /// them in proportion as the camera zooms.
    /// </summary>
    private float initialLineRendererWidth;
    private float initialLineRendererWidthBack;

    public float readingTimeFactor = 0.15f;
    public float baloonFillTime = 0.15f;
    private ILocalizationService localization;

    private bool _enabled = true;
    /// <summary>
    /// Both getter and setter go through instance, so a ChatManager must exist; switching it off
    /// also hides whatever is showing.
    /// </summary>
    public static bool Enabled
    {
        get { return instance._enabled; }
        set
        {
            instance._enabled = value;
            if(!value)
                HideMessage();
        }
    }

    private void Awake()
    {
        instance = this;

        mainCamera = ProCamera2D.Instance.GameCamera;
        sequence = DOTween.Sequence();
        timeReading = new Chronometer(false, true);

        initialLineRendererWidth = lineRenderer.widthMultiplier / mainCamera.orthographicSize;
        initialLineRendererWidthBack = lineRendererBack.widthMultiplier / mainCamera.orthographicSize;

        // Starts with a placeholder chat so currentChat is not null when the first request is
        // compared with it or checked for importance.
        currentChat = new WithoutTimeReadingChatData(gameObject);

        Core.Get<IEventService>().Subscribe<E_OnOptionsClosed>(gameObject, OnOptionsClosed);

        localization = Core.Get<ILocalizationService>();
        localization.onLocalizeEvent += Refresh;
    }

    private void OnDestroy()
    {
        localization.onLocalizeEvent -= Refresh;
    }

    private void OnOptionsClosed(E_OnOptionsClosed obj)
    {
        Refresh();
    }

    private void Refresh()
    {
        if(currentChat != null)
        {
            currentChat.onLocalizeEvent?.Invoke();
            text.text = currentChat.Message;
            // Emote messages are left visible; plain ones are collapsed and no longer count as
            // displayed, so the balloon and line animate in again when the message is sent again.
            if(!currentChat.IsTwitchMessage())
            {
                displaying = false;
                chatImage.fillAmount = 0;
                lineFillAmount = 0;
                HideLineRenderer();
            }
        }
    }

    private void Start()
    {
        instance = this;
        lineRenderer.enabled = false;
        lineRendererBack.enabled = false;
        transform.localScale = Vector3.one;
        chatImage.fillAmount = 0;
    }

    private void LateUpdate()
    {
        PlaceLine();
    }

    /// <summary>
    /// At 0 the line has no length and sits at the speaker; at 1 it reaches the balloon. The show
    /// and hide sequences tween it.
    /// </summary>
    float lineFillAmount;

    private void PlaceLine()
    {
        if (lineOrigin != null)
        {
            // The anchor is slightly above the speaker, and its z is then fixed one unit from the
            // camera's z.
            var anchor = lineOrigin.transform.position - Vector3.forward + Vector3.up * 0.65f;
            anchor = new Vector3(anchor.x, anchor.y, mainCamera.transform.position.z + 1);
             
            // With lineFillAmount 0.5 the first point is halfway between the anchor and
            // baloonLineInit.
            Vector3 first = Vector3.Lerp(anchor, baloonLineInit.position, lineFillAmount);

            lineRenderer.SetPosition(0, first);
            lineRenderer.SetPosition(1, anchor);
        }
        else
        {
            // With no speaker, both ends sit on the balloon point, which gives a zero-length line.
            lineRenderer.SetPosition(0, baloonLineInit.position);
            lineRenderer.SetPosition(1, baloonLineInit.position);
        }

        // The back line copies the front line's points, so the two always overlap.
        lineRendererBack.SetPosition(0, lineRenderer.GetPosition(0));
        lineRendererBack.SetPosition(1, lineRenderer.GetPosition(1));

        // A width of 0.1 at orthographic size 5 gives a ratio of 0.02; at size 10 the width
        // becomes 0.2.
        lineRenderer.widthMultiplier = mainCamera.orthographicSize * initialLineRendererWidth;
        lineRendererBack.widthMultiplier = mainCamera.orthographicSize * initialLineRendererWidthBack;
    }

    public static void DisplayMessage(ChatData data)
    {
        if (instance == null || !Enabled) return;
        // Requests with no Requester are ignored, since the portrait and the line origin both come
        // from it.
        if (data.Requester != null)
        {
            instance._DisplayBehaviour(data);
        }
    }

    private void _DisplayBehaviour(ChatData data)
    {
        // Kills any pending delayed hide check so it cannot hide a message that was just requested
        // again.
        hideTimeout.Kill();
        // The same chat already on screen is left as it is; anything else goes on to the
        // importance check.
        if(!currentChat.Equals(data) || !displaying)
        {
            _DisplayMessage(data);
        }       
    }

    private void _DisplayMessage(ChatData newData)
    {
        // Ties go to the new message. With current importance 2 on screen, a new message of 1 is
        // dropped, while 2 or 3 replaces it.
        bool importantEnough = currentChat.importance <= newData.importance;
        if (displaying && !importantEnough)
            return;

        // Looks for the sprite on parents, then on the object itself, then on children; a
        // PortraitOverride with a sprite takes precedence.
        var spriteRenderer = newData.Requester.GetComponentInParent<SpriteRenderer>();
        if (spriteRenderer == null)
            spriteRenderer = newData.Requester.GetComponent<SpriteRenderer>();
        if (spriteRenderer == null)
            spriteRenderer = newData.Requester.GetComponentInChildren<SpriteRenderer>();

        var portraitOverride = newData.Requester.GetComponentInChildren<PortraitOverride>();
        if (portraitOverride != null && portraitOverride.sprite != null)
        {
            chatPortrait.sprite = portraitOverride.sprite;
        }
        else
        {
            chatPortrait.sprite = spriteRenderer.sprite;
        }
        // The reading timer restarts when the request arrives, before any animation plays.
        StartRedingTimer(newData.TimeReading);
        // Completing with callbacks runs the old sequence's pending steps at once, so its state
        // changes are not lost when it is replaced.
        if(sequence.IsActive())
            sequence.Complete(true);
        sequence = DOTween.Sequence();
        if (displaying)
            sequence.Append(_HideMessage());

        currentChat = newData;
        // The text, line origin and displaying flag change only when this callback runs, after any
        // hide steps placed ahead of it.
        sequence.AppendCallback(() => 
        {
            lineOrigin = newData.Requester;
            SetText(newData);
            displaying = true;
            lineRenderer.enabled = true;
            lineRendererBack.enabled = true;
        });
        // With baloonFillTime 0.15, the line grows over 0.045 s and the balloon then fills from
        // 0.045 s to 0.15 s.
        sequence.Append(DOTween.To(() => lineFillAmount, x => lineFillAmount = x, 1, baloonFillTime * 0.3f).SetEase(Ease.Linear));
        sequence.Join(chatImage.DOFillAmount(1, baloonFillTime * 0.7f).SetEase(Ease.Linear).SetDelay(baloonFillTime * 0.3f));
        // The automatic hide goes through HideMessage with newData, so the reading-time check in
        // _HideIfRead applies while newData is still the current chat.
        if (newData.hideAutomatically) 
            sequence.InsertCallback(newData.TimeReading, () => 
            {
                 HideMessage(newData); 
            });
               
    }

    private void SetText(ChatData newData)
    {
        // Emote messages are drawn by emoteText from GetMessage; all others go to the plain text
        // field.
        var twitchData = (ITwitchChat)newData;
        var hasEmotes = twitchData.IsTwitchMessage();
        UseEmoteChat(hasEmotes);
        if (hasEmotes)
        {
            emoteText.SetTextWithEmotes(twitchData.GetMessage());
        }
        else
            text.text = newData.Message;
    }
    private void UseEmoteChat(bool emoteChat = true)
    {
        // One of the two text objects is active and the other hidden.
        emoteText.gameObject.SetActive(emoteChat);
        text.gameObject.SetActive(!emoteChat);
    }

    private void StartRedingTimer(float time)
    {
        timeReading.Start();
    }

    public static void HideMessage(ChatData data = null)
    {
        if (instance == null) return;
        // Only a request for the current chat waits for its reading time; any other call,
        // including one with null, hides at once.
        if (data != null && instance.currentChat.Equals(data))
            instance._HideIfRead(data);
        else
            instance._HideMessage();
    }

    private void _HideIfRead(ChatData data)
    {
        // With TimeReading 3 and 1.2 s elapsed, the check runs again in 1.8 s. It is kept in
        // hideTimeout so a new display can cancel it.
        if(!timeReading.Passed(data.TimeReading))
        {
            hideTimeout = DOTween.Sequence();
            hideTimeout.InsertCallback(data.TimeReading - timeReading.TimeElapsed, () => { _HideIfRead(data);});
        }
        else
        {
            _HideMessage();
        }
    }

    private Sequence _HideMessage()
    {
        if(sequence.IsActive())
            sequence.Complete(true);
        sequence = DOTween.Sequence();
        // The flag drops at once, before the hide animation has finished.
        displaying = false;
        // The balloon empties over the first 0.05 s and the line retracts from 0.05 to 0.1 s; only
        // then are the line renderers disabled.
        sequence.Insert(0, chatImage.DOFillAmount(0, 0.05f).SetEase(Ease.Linear));
        sequence.Insert(0.05f, DOTween.To(() => lineFillAmount, x => lineFillAmount = x, 0, 0.05f).SetEase(Ease.Linear));
        sequence.AppendCallback(HideLineRenderer);
        // Returned so _DisplayMessage can place the hide ahead of a new show.
        return sequence;
    }

    private void HideLineRenderer()
    {
        if(instance != null && lineRenderer != null && lineRendererBack != null)
        {
            lineRenderer.enabled = false;
            lineRendererBack.enabled = false;
            // Clearing lineOrigin makes PlaceLine collapse the line onto the balloon point.
            lineOrigin = null;
        }
    }
}
