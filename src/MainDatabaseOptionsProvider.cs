/*
 * Holds the screamers-allowed option. It is loaded from the main database at construction with
 * false as default and written back on each set. Listeners of onDataChanged receive a
 * MainDatabaseOptionsData snapshot of the current value.
 */
using System;
using Bridavia;

public class MainDatabaseOptionsProvider : IMainDatabaseOptionsService
{
    private IDataBase mainDatabase => Core.Get<IDataBase>();
    public event Action<MainDatabaseOptionsData> onDataChanged;
    public bool ScreamersAllowed { get; private set; }

    public MainDatabaseOptionsProvider()
    {
        Reload();
    }

    /// <summary>
    /// triggerChangedEvent defaults to false, so a plain call stores the value without notifying
    /// listeners.
    /// </summary>
    public void SetScreamersAllowed(bool value, bool triggerChangedEvent = false)
    {
        ScreamersAllowed = value;
        NotifyModifiedFields(triggerChangedEvent);
    }

    private void NotifyModifiedFields(bool triggerChangedEvent)
    {
        mainDatabase.Set(MainDatabaseKeys.SCREAMERS_ALLOWED, ScreamersAllowed);
        TriggerChangedEvent(triggerChangedEvent);
    }

    private void Reload()
    {
        // If the load resolves after Reload returns, the event below reports the value held before
        // the load.
        mainDatabase.Load<bool>(MainDatabaseKeys.SCREAMERS_ALLOWED, false).Done(screamersAllowed =>
        {
            ScreamersAllowed = screamersAllowed;
        });
        TriggerChangedEvent(true);
    }

    private void TriggerChangedEvent(bool trigger)
    {
        if (trigger)
        {
            onDataChanged?.Invoke(
                new MainDatabaseOptionsData
                {
                    screamersAllowed = ScreamersAllowed
                }
            );
        }
    }
}
