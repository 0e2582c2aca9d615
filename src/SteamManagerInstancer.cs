/*
 * Component whose only member, Awake, is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class SteamManagerInstancer : MonoBehaviour {
    private void Awake() {

    }
}
