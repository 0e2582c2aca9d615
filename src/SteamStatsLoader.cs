/*
 * Empty component that Unity allows only once per GameObject.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class SteamStatsLoader : MonoBehaviour {
}
