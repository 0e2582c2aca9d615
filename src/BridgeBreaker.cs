/*
 * Breaks a bridge by clearing solid-ground tiles in a rectangle around this object and spawning
 * debris where each tile was. The tiles come from TilemapManager's solid ground map, and the break
 * runs at most once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Tilemaps;

public class BridgeBreaker : MonoBehaviour
{
    /// <summary>
    /// Spawned at the world point that removed each tile.
    /// </summary>
    public GameObject bridgeDebrisPrefab;
    public Vector2 size = new Vector2(3, 3);
    bool broken = false;
    AudioSource brokeSound;

    private void Awake()
    {
        brokeSound = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Public entry point, for example for inspector events.
    /// </summary>
    public void Activate_()
    {
        DestroyBridge();
    }

    void DestroyBridge()
    {
        if(!broken)
        {
            broken = true;

            if(brokeSound != null)
                brokeSound.Play();
            
            Tilemap tilemap = TilemapManager.instance.solidGroundTilemap;
            // Samples points one unit apart from -size/2 to +size/2. With size 3 the offsets are
            // -1.5, -0.5, 0.5 and 1.5, so 16 points.
            for (float i = -size.x / 2; i <= size.x / 2; i++)
            {
                for (float j = -size.y / 2; j <= size.y / 2; j++)
                {
                    Vector3 spot = new Vector3(i, j);
                    Vector3 pos = transform.position + spot;

                    Vector3Int offset = tilemap.WorldToCell(pos);

                    // When two points fall in the same cell, the second finds the tile gone, so
                    // each tile yields debris only once.
                    if (tilemap.GetTile(offset) != null)
                    {
                        tilemap.SetTile(offset, null);

                        Instantiate(bridgeDebrisPrefab, pos, Quaternion.identity);
                    }
                }
            }
        }
    }

    private void OnDrawGizmosSelected()
    {
        // Draws a small cross at each point DestroyBridge samples, so the cleared area can be
        // checked in the editor.
        for (float i = -size.x / 2; i <= size.x / 2; i++)
        {
            for (float j = -size.y / 2; j <= size.y / 2; j++)
            {
                Vector3 spot = new Vector3(i, j);
                Vector3 pos = transform.position + spot;
                Debug.DrawLine(pos + Vector3.one * 0.1f, pos - Vector3.one * 0.1f);
                Debug.DrawLine(pos + Vector3.right * 0.1f, pos - Vector3.right * 0.1f);
            }
        }
    }
}
