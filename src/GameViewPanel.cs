/*
 * Caches the ProCamera2D singleton's game camera in Awake.
 */
using UnityEngine.UI;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class GameViewPanel : MonoBehaviour
{
    Camera camera;

    void Awake()
    {
        camera = ProCamera2D.Instance.GameCamera;

    }
}
