/*
 * Drives the startup connection screen. After the camera's enter transition it initializes in-app
 * purchases. If the store connected and the full game is owned, it goes straight to the initial
 * screen. Otherwise it connects to the back end and syncs the life service. It moves on only when
 * the sync has succeeded and connectionDelay has also run out in unscaled time, and whichever of
 * the two finishes last calls the transition. Each failure shows a timed error popup whose action
 * retries the stage that failed.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using System;
using UnityEngine;

public class ConnectionDirector : MonoBehaviour
{
    /// <summary>
    /// Popup times for successive failures. Index 0 is always read, so the array needs at least one
    /// entry, and once the last entry is reached it repeats.
    /// </summary>
    public float[] connectionRetriesTime;

    readonly string CONNECTION_FAILED_MESSAGE_KEY = "ui/popup/error/connectionfailed";
    public float connectionDelay = 3;

    /// <summary>
    /// Successful syncs needed before moving on; only the life service is synced.
    /// </summary>
    readonly int totalSyncSteps = 1;

    UnscaledTimeCountdown delay;

    ProCamera2DTransitionsFX transitions;


    int syncSteps;
    int currentTimeout;

    /// <summary>
    /// Each service is fetched from Bridavia.Core every time it is used, not cached.
    /// </summary>
    IIAPService IAP => Bridavia.Core.Get<IIAPService>();
    IBackEndService BackEnd => Bridavia.Core.Get<IBackEndService>();
    ILifeService Life => Bridavia.Core.Get<ILifeService>();
    IPopupService Popup => Bridavia.Core.Get<IPopupService>();
    ISceneService Scenes => Bridavia.Core.Get<ISceneService>();
    ILocalizationService Localization => Bridavia.Core.Get<ILocalizationService>();

    void Awake()
    {
        transitions = ProCamera2D.Instance.GetComponent<ProCamera2DTransitionsFX>();
        // A minimum time on screen, so even a fast connection keeps this screen up for
        // connectionDelay seconds.
        delay = new UnscaledTimeCountdown() { Target = connectionDelay };
        delay.OnTimeout += TryTransitionToScene;
    }

    void Start()
    {
        transitions.OnTransitionEnterEnded = StartBehaviour;
        transitions.TransitionEnter();
    }

    void StartBehaviour()
    {
        IAP.Initialize(OnIAPInitialized);
    }

    void OnIAPInitialized(IAPConnectionResult connetionResult)
    {
        if (connetionResult == IAPConnectionResult.Connected)
        {
            if (IAP.HasFullGame)
                TransitionToScene();
            else
                ConnectWithServer();
        }
        else
        {
            ConnectWithServer();
        }
    }

    void ConnectWithServer()
    {
        // Started on every connection attempt, retries included.
        delay.Start();
        Bridavia.Core.Log.Info("Connecting with services...");
        BackEnd.Connect(StartSynchronizeData, OnConnectionFail);
    }

    void StartSynchronizeData()
    {
        // A successful connection resets the retry times to the first entry. Sync retries call
        // SynchronizeData directly, so they keep moving through the list.
        currentTimeout = 0;
        SynchronizeData();
    }

    void SynchronizeData()
    {
        Bridavia.Core.Log.Info("Connected!");
        Bridavia.Core.Log.Info("Synchronizing Services...");
        Life.Synchronize(OnSyncSuccess, OnSyncFailed);
    }

    void OnSyncSuccess()
    {
        syncSteps++;

        if (syncSteps >= totalSyncSteps)
        {
            Bridavia.Core.Log.Info("All data synchronized with back-end!");
        }
        TryTransitionToScene();
    }

    void TryTransitionToScene()
    {
        if (syncSteps >= totalSyncSteps && delay.Ended)
        {
            TransitionToScene();
        }
    }

    void TransitionToScene()
    {
        transitions.OnTransitionExitEnded = () => Scenes.GoTo(SceneTypes.InitialScreen);
        transitions.TransitionExit();
    }

    void OnSyncFailed(Exception e)
    {
        ThrowRetryError("Sync Failed!", e, SynchronizeData);
    }

    /// <summary>
    /// Shows a localized message, while sync failures show fixed text.
    /// </summary>
    void OnConnectionFail(Exception e, bool shouldRetry)
    {
        ThrowRetryError(
            Localization.GetLocalizedString(CONNECTION_FAILED_MESSAGE_KEY),
            e,
            ConnectWithServer);
    }

    void ThrowRetryError(string message, Exception e, Action action)
    {
        Bridavia.Core.Log.Error(e.Message);
        Popup.Error(new ErrorPopupData()
        {
            type = ErrorPopupType.WithTimeout,
            action = action,
            message = message,
            time = connectionRetriesTime[currentTimeout]
        }
        );
        // Clamped to the last index, so with three entries the popup times go 0, 1, 2, 2, 2.
        currentTimeout = Mathf.Min(currentTimeout + 1, connectionRetriesTime.Length - 1);
    }
}
