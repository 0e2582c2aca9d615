/*
 * Keeps an active flag that turns off between a same-object Platform's move start and end events
 * when disableWhileMoving is set.
 */
using UnityEngine;
public class HookSurface: MonoBehaviour {
  [SerializeField] private bool active = true;
  public bool disableWhileMoving;
  public bool Active {
    get { return active; }
    set { active = value; }
  }
  void Awake() {
    var platform = GetComponent<Platform>();
    // Checked only once in Awake, so setting disableWhileMoving later subscribes nothing.
    if (platform != null && disableWhileMoving) {
      platform.onMoveStart += () => {
        active = false;
      };
      platform.onMoveEnd += () => {
        active = true;
      };
    }
  }
}
