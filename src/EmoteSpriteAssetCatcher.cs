/*
 * Hands the inspector-assigned TMP sprite asset to the streamer service on Awake.
 */
using UnityEngine;
using TMPro;

public class EmoteSpriteAssetCatcher : MonoBehaviour {

    [SerializeField] TMP_SpriteAsset emoteSpriteAssetBase;

	void Awake () 
	{
        Bridavia.Core.Get<IStreamerService>().SpriteAsset = emoteSpriteAssetBase;
	}
}
