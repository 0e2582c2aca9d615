/*
 * Keeps a persisted list of exactly three jail slots holding skin IDs, with NO_ID marking an empty
 * slot. The constructor loads the list and trims or pads it to three entries. Replace overwrites a
 * slot and persists at once, and the position and spawn queries ask the assigned Spawner, so
 * Spawner must be set before they are used.
 */
using System.Collections.Generic;
using RSG;
using UnityEngine;

public class SkinJailProvider : ISkinJailService
{
    #region CONSTANTS
    private const string CURRENT_JAILS_KEY = "currentJails";
    private const int JAILS_AVAILABLE = 3;
    #endregion
    #region FIELDS
    private DatabaseCollection<int, IDataBase> positionData;
    #endregion
    #region PROPERTIES
    public JailSpawner Spawner { private get; set; }
    public int[] Available => positionData.ToArray();
    #endregion
    #region METHODS
    public SkinJailProvider()
    {
        SycronizeWithAvailable();
    }

    /// <summary>
    /// The list of three NO_IDs is what DatabaseCollection gets for the key; a stored list is then
    /// resized to three. Example: five stored entries lose indexes 3 and 4, and one stored entry
    /// gains two NO_ID slots.
    /// </summary>
    private void SycronizeWithAvailable()
    {
        var list = new List<int>();

        for (int i = 0; i < JAILS_AVAILABLE; i++)
        {
            list.Add(SkinJailServiceUtils.NO_ID);
        }

        positionData = new DatabaseCollection<int, IDataBase>(CURRENT_JAILS_KEY, list, false);

        if (positionData.Count > JAILS_AVAILABLE)
        {
            while (positionData.Count != JAILS_AVAILABLE)
            {
                positionData.RemoveAt(JAILS_AVAILABLE);
            }
        }
        else if (positionData.Count < JAILS_AVAILABLE)
        {
            while (positionData.Count != JAILS_AVAILABLE)
            {
                positionData.Add(SkinJailServiceUtils.NO_ID);
            }
        }
    }

    /// <summary>
    /// Only the first slot holding oldID is replaced; passing NO_ID fills the first empty slot. An
    /// unknown oldID throws and nothing is persisted.
    /// </summary>
    public void Replace(int oldID, int newID)
    {
        int index = positionData.IndexOf(oldID);

        if (index < 0) throw new System.Exception("ID to replace (oldID) not found");

        positionData[index] = newID;
        DatabaseUtils.PersistAllDatabases();
    }

    /// <summary>
    /// Relies on Spawner.GetJail returning a jail for the ID, and reports whether its GameObject is
    /// active.
    /// </summary>
    public bool IsSpawned(int id)
    {
        return Spawner.GetJail(id).gameObject.activeSelf;
    }

    public Vector3 GetPosition(int id)
    {
        return Spawner.GetJail(id).transform.position;
    }
    
    public bool Contains(int ID) => positionData.Contains(ID);
    #endregion
}
