// Stand-in for ProCamera2D (the camera core and its targets): plain stand-in. The targets and their
// influences are data; the camera is not moved towards them but by Reset, which centres it on them.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class CameraTarget
    {
        public Transform TargetTransform;
        public float TargetInfluenceH = 1f;
        public float TargetInfluenceV = 1f;
        public Vector2 TargetOffset;
    }

    public class ProCamera2D : MonoBehaviour
    {
        static ProCamera2D instance;

        /// <summary>The camera of the scene (found on first use).</summary>
        public static ProCamera2D Instance => instance != null ? instance : (instance = FindObjectOfType<ProCamera2D>());

        public List<CameraTarget> CameraTargets = new List<CameraTarget>();

        public Camera GameCamera => GetComponent<Camera>();

        /// <summary>The width and height the camera shows, in world units.</summary>
        public Vector2 ScreenSizeInWorldCoordinates => new Vector2(GameCamera.orthographicSize * 2f * GameCamera.aspect, GameCamera.orthographicSize * 2f);

        void Awake()
        {
            instance = this;
        }

        public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1f, float targetInfluenceV = 1f, float duration = 0f, Vector2 targetOffset = default)
        {
            var target = new CameraTarget { TargetTransform = targetTransform, TargetInfluenceH = targetInfluenceH, TargetInfluenceV = targetInfluenceV, TargetOffset = targetOffset };
            CameraTargets.Add(target);
            return target;
        }

        public CameraTarget GetCameraTarget(Transform targetTransform) => CameraTargets.Find(t => t.TargetTransform == targetTransform);

        public void RemoveCameraTarget(Transform targetTransform, float duration = 0f) => CameraTargets.RemoveAll(t => t.TargetTransform == targetTransform);

        public void RemoveAllCameraTargets(float duration = 0f) => CameraTargets.Clear();

        /// <summary>The influence-weighted middle of the targets, or the camera's position without any.</summary>
        public Vector3 TargetsMidPoint
        {
            get
            {
                float x = 0, y = 0, h = 0, v = 0;
                foreach (var target in CameraTargets)
                {
                    Vector3 p = target.TargetTransform.position + (Vector3)target.TargetOffset;
                    x += p.x * target.TargetInfluenceH; h += target.TargetInfluenceH;
                    y += p.y * target.TargetInfluenceV; v += target.TargetInfluenceV;
                }
                Vector3 position = transform.position;
                return new Vector3(h > 0 ? x / h : position.x, v > 0 ? y / v : position.y, position.z);
            }
        }

        /// <summary>Puts the camera on its targets at once.</summary>
        public void Reset()
        {
            transform.position = TargetsMidPoint;
        }
    }
}
