/*
 * An asset holding a Google Play Games client ID and resource XML text, created from the asset
 * menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GooglePlayGamesData", menuName = "Reventure/GooglePlayGamesData")]
public class GooglePlayGamesData : ScriptableObject
{
    public string clientID;
    [TextArea]
    public string resourceXmlData;
}
