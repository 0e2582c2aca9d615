/*
 * Copies the ProCamera2D game camera's viewport rect onto this object's camera in LateUpdate,
 * after that frame's Update calls.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

[RequireComponent(typeof (Camera))]
public class ScreenRectFollower :MonoBehaviour {

    private Camera mainCamera;
    private Camera camera;

	  private void Awake () {
		    mainCamera = ProCamera2D.Instance.GameCamera;
		    camera = GetComponent<Camera>();
	  }

      private void LateUpdate () {
		    camera.rect = mainCamera.rect;
	    }
    }
