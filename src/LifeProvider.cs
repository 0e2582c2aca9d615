/*
 * Keeps the life count in step with a back end. Synchronize fetches the metadata (max, recovery
 * interval and current data). Decrease, ClaimExtraLife and countdown timeouts send commands, and
 * each response replaces the stored data. Every replacement raises OnChanged and, while below max
 * with time remaining, restarts the Next countdown with the server's remaining time; its timeout
 * asks for fresh info. Full-game owners skip the back end for spending and claiming. Failures on
 * spend, claim or refresh show an error popup whose button returns to the title scene.
 */
using System;
using UnityEngine;

public class LifeProvider : ILifeService
{
    private const string SERVER_ERROR_MESSAGE_KEY = "ui/popup/error/servererror";

    public event Action<LifeData> OnChanged;

    private LifeMetadata metadata;
    private int spoofedLife;

    private IIAPService IAP             => Bridavia.Core.Get<IIAPService>();
    private IBackEndService BackEnd     => Bridavia.Core.Get<IBackEndService>();
    private IPopupService Popup         => Bridavia.Core.Get<IPopupService>();
    private ISceneService Scenes        => Bridavia.Core.Get<ISceneService>();
    private ILocalizationService Localization => Bridavia.Core.Get<ILocalizationService>();

    public bool Available => true;
    public LifeMetadata Metadata => metadata;

    private LifeData Data
    {
        get { return metadata.data; }
        set
        {
            metadata.data = value;

            // Raised on every assignment, even when the new data equals the old.
            OnChanged?.Invoke(value);
        }
    }

    public int SpoofedLife
    {
        get => spoofedLife;
        // Clamped at zero; e.g. setting -3 stores 0.
        set => spoofedLife = Mathf.Max(0, value);
    }

    public int Current
    {
        get { return metadata.data.current; }
    }

    public bool Has
    {
        get { return metadata.data.current > 0; }
    }

    public Countdown Next { get; private set; } = new UnscaledTimeCountdown();

    public void MatchSpoofWithReal()
    {
        SpoofedLife = metadata.data.current;
    }

    public void Synchronize(Action OnSuccess = null, Action<Exception> OnFail = null)
    {
        void OnMetadataSuccess(LifeMetadata response)
        {
            metadata = response;
            Refresh(response.data);
            // Hooked after the first Refresh, so countdown timeouts fetch info from the back end
            // from then on.
            Next.OnTimeout += OnCounterTimeout;

            OnSuccess?.Invoke();
        }

        void OnMetadataError(Exception e)
        {
            OnFail?.Invoke(e);
        }

        // The request is an empty metadata object, and the generic Retrieve hands back a response
        // of the same type.
        Retrieve(new LifeMetadata(), OnMetadataSuccess, OnMetadataError);
    }

    public void Decrease(Action OnConfirmed = null, Action<Exception> OnFailed = null)
    {
        // Full-game owners are confirmed without a server call, so their count does not drop.
        if (IAP.HasFullGame)
        {
            OnConfirmed?.Invoke();
            return;
        }            

        LifeData data   = new LifeData() { command = LifeDataCommand.Decrease };
        
        Action<LifeData> OnRetrieveSuccess = (LifeData receivedData) =>
        {
            Refresh(receivedData);

            OnConfirmed?.Invoke();
        };

        // On failure the caller's handler runs first, then the error popup.
        Retrieve(data, OnRetrieveSuccess, (Exception e) => { OnFailed?.Invoke(e); OnError(e); });
    }

    public void ClaimExtraLife(Action OnComplete = null)
    {
        // Full-game owners return here without OnComplete being invoked.
        if (IAP.HasFullGame)
        {
            return;
        }            

        LifeData requestData = new LifeData() { command = LifeDataCommand.ClaimExtra };
       
        BackEnd.Retrieve(requestData, (LifeData retrievedData) =>
        {
            Refresh(retrievedData);

            OnComplete?.Invoke();
        }, OnError);
    }

    private void OnCounterTimeout()
    {
        // The Info command only asks for the current state; its response goes through Refresh,
        // which may restart the countdown.
        Retrieve(new LifeData { command = LifeDataCommand.Info }, Refresh, OnError);
    }

    private void Retrieve<T>(T data, Action<T> OnSuccess, Action<Exception> OnError)
    {
        Action<T> OnRetrieveSuccess = (T retrievedData) =>
        {
            OnSuccess?.Invoke(retrievedData);
        };

        BackEnd.Retrieve(data, OnRetrieveSuccess, OnError);
    }

    private void Refresh(LifeData data)
    {
        Data = data;

        // Example: max 5, current 3 and remainingTime 240 set the target to 240 and start the
        // countdown; at max, or with no time left, the countdown is left as it is.
        if (Current < metadata.max && Data.remainingTime > 0)
        {
            Next.Target = Data.remainingTime;

            Next.Start();
        }
    }

    private void OnError(Exception e)
    {
        Popup.Error(new ErrorPopupData()
        {
            type = ErrorPopupType.WithButton,
            action = () => Scenes.GoTo(SceneTypes.Title),
            message = Localization.GetLocalizedString(SERVER_ERROR_MESSAGE_KEY)
        });
    }
}
