/*
 * Asset holding the Android full-game product ID and the store initialization timeout in seconds.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "UnityIAPData", menuName = "Reventure/Services/IAP/UnityIAPData")]
public class UnityIAPData : ScriptableObject
{
    public string androidFullGameProductID;
    public int secondsTimeoutInitialize;
}
