/*
 * Places parallax layers relative to stored start positions. Start records each layer's position
 * minus rootPosition, then applies a one-time correction. Each LateUpdate puts every layer at its
 * stored position plus the camera's offset from it, scaled by the layer's speed. Speed 0 pins a
 * layer in place and speed 1 makes it follow the camera exactly. The remaining methods fill, clear
 * or create layer children, including six empty Layer0 to Layer5 objects.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using System.Collections.Generic;
using UnityEngine;

public class Parallax1 : MonoBehaviour
{
    [System.Serializable]
    public struct ParallaxLayer
    {
        public Transform layer;
        [Range(0f,5f)]
        public float speed;
    }

    public Vector3 rootPosition;

    public List<ParallaxLayer> layers = new List<ParallaxLayer>();

    Transform cameraTransform;
    Vector3[] initialPostions;
    Vector3 rootOffset;

    public Transform oldBackgrounds;

    void Awake()
    {
        cameraTransform = ProCamera2D.Instance.GameCamera.transform;
    }

    void CalculateOffsets()
    {
        for (int i = 0; i < layers.Count; ++i)
        {
            // Run right after StoreInitialPositions, so delta equals rootPosition. Example: root
            // (10, 0, 0), layer at (12, 0, 0) and speed 0.5 give a stored (2, 0, 0) and a new
            // position of (7, 0, 0).
            Vector3 delta = layers[i].layer.position - initialPostions[i];
            float parallaxX = delta.x * layers[i].speed;
            float parallaxY = delta.y * layers[i].speed;
            layers[i].layer.position = new Vector3(parallaxX, parallaxY, delta.z) + initialPostions[i];
        }
    }

    void StoreInitialPositions()
    {
        // Stores each layer's position minus the root position, so the list must be set before
        // Start.
        initialPostions = new Vector3[layers.Count];
        for (int i = 0; i < initialPostions.Length; ++i)
        {
            initialPostions[i] = layers[i].layer.position - rootPosition;
        }
    }

    void Start()
    {
        StoreInitialPositions();
        CalculateOffsets();
    }

    void LateUpdate()
    {
        MoveLayers();
    }

    void MoveLayers()
    {
        for (int i = 0; i < layers.Count; ++i)
        {
            // A single field reused for every layer, so after the loop it holds only the last
            // layer's value. Example: camera (20, 0, -10), stored (2, 0, 0) and speed 0.5 place
            // the layer at (11, 0, 0).
            rootOffset = cameraTransform.position - initialPostions[i];
            float parallaxX = rootOffset.x * layers[i].speed;
            float parallaxY = rootOffset.y * layers[i].speed;
            // The z is the stored one, so the layer keeps its own depth in front of the camera.
            layers[i].layer.position = initialPostions[i] + new Vector3(parallaxX, parallaxY, 0f);
        }
    }

    void GenerateBackgrounds()
    {
        foreach (Transform folder in  oldBackgrounds)
        {
            foreach(Transform item in folder)
            {
                var fullString = LayerMask.LayerToName(item.gameObject.layer);
                int layerIndex;
                var c = fullString[fullString.Length-1];
                // As in Parallax, the trailing character of the layer name must be a digit from 0
                // to 9, or int.Parse throws.
                layerIndex = int.Parse(c.ToString());
                var go = Instantiate(item.gameObject, item.position, item.rotation, layers[layerIndex].layer);
                go.layer = 0;
                go.name = go.gameObject.name.Replace("(Clone)", "");
            }
        }
    }

    void RemoveAssets()
    {
        foreach (Transform child in transform)
        {
            while (child.childCount > 0)
            {
                DestroyImmediate(child.GetChild(0).gameObject);
            }
        }
    }

    private void FillWitchChildren()
    {
        foreach (Transform child in transform)
        {
            layers.Add(new ParallaxLayer() { layer = child });
        }
    }

    void GenerateLayers()
    {
        // Uses <= 5, so six layers are created.
        for (int i = 0; i <= 5; i++)
        {
            GameObject newLayer = new GameObject("Layer" + i);
            newLayer.transform.SetParent(this.transform);
        }
    }
}
