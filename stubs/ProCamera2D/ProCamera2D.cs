// Stand-in for ProCamera2D's camera component: plain stand-in, only what the chat balloon reads (the
// instance in the scene and the camera it drives).
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        static ProCamera2D instance;

        public static ProCamera2D Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<ProCamera2D>();
                return instance;
            }
        }

        public Camera GameCamera => GetComponent<Camera>();
    }
}
