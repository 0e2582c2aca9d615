/*
 * Hides its object at Awake when the streamer service reports it unavailable.
 */
using UnityEngine;

public class TwitchTabController: MonoBehaviour
{
    void Awake()
    {
        var twitchService = Bridavia.Core.Get<IStreamerService>();
        gameObject.SetActive(twitchService.Available);
    }
}
