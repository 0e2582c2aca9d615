/*
 * Asset holding Unity Ads settings: the Android and iOS game IDs, a test-mode flag, and the
 * rewarded video placement ID used when showing ads.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "UnityAdsData", menuName = "Reventure/Services/UnityAdsData")]
public class UnityAdsData : ScriptableObject
{
    public string androidGameId;
    public string iOSGameId;
    public bool testMode;

    public string videoRewardId;
}
