/*
 * Key-value store keyed by string ids: Set writes, and Load and HasEntry answer through RSG
 * promises. Load takes a default value, which is default(T) when omitted, and Persist is a
 * separate step from Set.
 */
using System.Collections.Generic;
using RSG;

public interface IDataBase
{
    void Set<T>(string id, T value);
    IPromise<T> Load<T>(string id, T defaultValue = default(T));
    IPromise<bool> HasEntry(string id);
    List<string> FindEntriesWith( string v );
    void RemoveKeys( List<string> keys );
    void Persist();
}
