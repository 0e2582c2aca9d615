/*
 * Contract for the main database's screamer option; its setter takes a flag, false by default,
 * about raising onDataChanged.
 */
using System;

public interface IMainDatabaseOptionsService
{
    event Action<MainDatabaseOptionsData> onDataChanged;
    bool ScreamersAllowed { get; }
    void SetScreamersAllowed( bool value, bool triggerChangedEvent = false );
}
