/*
 * Simulates a life counter kept on the client. Decrease lowers the lives and ClaimExtraLife raises
 * them. An unscaled countdown refills one life every Config.secondsBetweenLives until
 * Config.maxLife. The lives and the Unix time of the last change are saved under one key. On
 * construction, that record is loaded and lives earned while the game was closed are added. Each
 * later change sets the countdown and persists at once.
 */
using System;
using UnityEngine;

using Bridavia.Services.Bootstrapper;

public class ClientLifeLogic
{
    [Serializable]
    public struct LifeDataBackend
    {
        public int lives;
        /// <summary>
        /// Unix seconds when the current refill period began. The default record uses -1, meaning
        /// no period runs.
        /// </summary>
        public long nextTimestampInit;
    }

    private const string LIFE_DATA_KEY = "LifeData";

    public LifeData Data => new LifeData
    {
        current = life,
        // Rounded up, so a client waiting this long asks again only once the life has come.
        remainingTime = Mathf.CeilToInt(countdown.SecondsRemaining)
    };

    public LifeBackendConfig Config { get; private set; }

    private int life;
    private readonly UnscaledTimeCountdown countdown = new UnscaledTimeCountdown();
    private readonly BinaryFileDatabase database = new BinaryFileDatabase(Utils.GenerateSavePath("MockBackendData.sav"));

    public ClientLifeLogic()
    {
        Config = Resources.Load<LifeBackendConfig>("LifeBackendConfig");
        // If no record is stored, the game starts with Config.initialLife lives and no refill
        // period. The timeout handler is attached only after the load resolves.
        database.Load(LIFE_DATA_KEY, new LifeDataBackend { lives = Config.initialLife, nextTimestampInit = -1 })
            .Then(data =>
            {
                countdown.OnTimeout += OnTimeout;
                CalculateCurrentLife(data);
            });
    }

    private void CalculateCurrentLife(LifeDataBackend data)
    {
        life = data.lives;

        if (data.lives < Config.maxLife && data.nextTimestampInit >= 0)
        {
            // Example: with 300 seconds per life and 700 seconds elapsed, 2 lives are earned and
            // the next one is 300 - 100 = 200 seconds away.
            var elapsedSeconds = DateTimeUtils.ToUnixTimestamp(DateTime.UtcNow) - data.nextTimestampInit;
            var secondsToNextLife = Config.secondsBetweenLives - (int)(elapsedSeconds % Config.secondsBetweenLives);

            try
            {
                // Convert.ToInt32 throws OverflowException past the int range. That case simply
                // fills the lives.
                int livesEarned = Convert.ToInt32(elapsedSeconds / Config.secondsBetweenLives);
                life = Mathf.Min(life + livesEarned, Config.maxLife);
            }
            catch (OverflowException)
            {
                life = Config.maxLife;
            }
            // TryStartTimer does nothing once the catch-up reached maxLife.
            TryStartTimer(secondsToNextLife);
        }
    }

    private void OnTimeout()
    {
        life += 1;
        TryStartTimer(Config.secondsBetweenLives);
        PersistData();
    }

    public void Decrease()
    {
        life = Mathf.Max(0, life - 1);
        // Losing a life sets the countdown to a full period; partial progress toward the next
        // refill is not kept.
        TryStartTimer(Config.secondsBetweenLives);
        PersistData();
    }

    /// <summary>
    /// One life more, as a reward; like a loss, it restarts a full period towards the next refill,
    /// or stops the refills once at maxLife.
    /// </summary>
    public void ClaimExtraLife()
    {
        life += 1;
        countdown.Stop();
        TryStartTimer(Config.secondsBetweenLives);
        PersistData();
    }

    private void TryStartTimer(int secondsToNext)
    {
        // At or above maxLife no countdown is set, so refills stop until a life is lost.
        if (life < Config.maxLife)
        {
            countdown.Target = secondsToNext;
            countdown.Start();
        }
    }

    private void PersistData()
    {
        database.Set(LIFE_DATA_KEY, new LifeDataBackend
        {
            lives = life,
            nextTimestampInit = DateTimeUtils.ToUnixTimestamp(DateTime.UtcNow)
        });
        // Persisting writes the current time as the new period start, and the next load measures
        // elapsed refills from it.
        database.Persist();
    }
}
