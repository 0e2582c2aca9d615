/*
 * Moves background layers with the camera in LateUpdate, after the camera has moved for the frame.
 * Each layer's world position is the camera position minus its offset, scaled by weight and
 * baseWeight and divided by the orthographic size, so zooming out reduces the shift. The other
 * methods rebuild layer content: copying old background items into layers, clearing layer
 * children, filling the list from children and assigning sorting orders.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class Parallax : MonoBehaviour
{
    [System.Serializable]
    public struct ParallaxLayer
    {
        public Transform layer;
        [Range(0f, 5f)]
        public float weight;
        public Vector2 offset;
    }

    public Camera cam;
    public bool useX = true;
    public bool useY = true;
    public Transform oldBackgrounds;

    public List<ParallaxLayer> layers = new List<ParallaxLayer>();
    public float baseWeight = 1f;

    void Awake()
    {
        cam = ProCamera2D.Instance.GameCamera;
    }


    void LateUpdate()
    {
        MoveLayers();
    }

    void MoveLayers()
    {
        for (int i = layers.Count - 1; i >= 0; --i)
        {
            var layer = layers[i];
            // Example: camera at (10, 0, -10), offset zero, weight 0.5, orthographic size 5 and
            // baseWeight 1 give (1, 0, -1); z is scaled the same way.
            Vector3 delta = ((cam.transform.position - (Vector3)layer.offset) * layer.weight  / cam.orthographicSize) * baseWeight;
            layer.layer.position = delta;
        }
    }

    void GenerateBackgrounds()
    {
        foreach (Transform folder in oldBackgrounds)
        {
            foreach (Transform item in folder)
            {
                var fullString = LayerMask.LayerToName(item.gameObject.layer);
                int layerIndex;
                // Only the last character of the Unity layer name is read, so indices run 0 to 9,
                // and int.Parse throws if that character is not a digit.
                var c = fullString[fullString.Length - 1];
                layerIndex = int.Parse(c.ToString());
                var go = Instantiate(item.gameObject, item.position, item.rotation, layers[layerIndex].layer);
                // The copy is moved to the Default layer and loses the "(Clone)" suffix.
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
                // Always destroys child 0 until none remain, since indices shift after each
                // removal.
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

    void OderLayers()
    {
        foreach (Transform layer in transform)
        {
            var sprites = layer.GetComponentsInChildren<SpriteRenderer>();
            // Example with three children: orders are -300, -299 and -298, so every layer is
            // negative and later siblings draw on top.
            int order = layer.GetSiblingIndex() - (transform.childCount) * 100;
            foreach (var sprite in sprites)
            {
                sprite.sortingOrder = order;
            }
        }
    }
}
