/*
 * Acts as a singleton over the level's tilemaps. It clears cells from the removable tilemap,
 * records each cleared cell in removedTiles, and plays dig or leaf effects. Static methods reach
 * the instance that Awake sets, and some of them toggle the covers tilemap and the colliders of
 * both tilemaps. OnDamage sends a damage's position and ID to grass cutting, where lastDamageID
 * lets one damage ID act on at most one tile unless the hero's isSuperLonk is true.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
using System.Collections.Generic;
using DG.Tweening;

public class TilemapManager : MonoBehaviour
{
    public static TilemapManager instance;

    public Tilemap solidGroundTilemap;
    public Tilemap removableTilemap;
    [SerializeField]
    private TilemapCoversManager transparentCoversTilemap;

    [SerializeField]
    private Vector2 inTileDigEffectPosition;
    public ParticleSystem digParticles;
    public GameObject leafParticlesPrefab;

    /// <summary>
    /// ID of the last damage that hit a tile; it starts at -1.
    /// </summary>
    private int lastDamageID;
    /// <summary>
    /// Cells cleared from the removable tilemap, in removal order; duplicates are not filtered.
    /// </summary>
    private List<Vector3Int> removedTiles;

    /// <summary>
    /// Does nothing without an instance; otherwise it records all positions and clears them without
    /// playing any effect.
    /// </summary>
    static public void RemoveTiles(List<Vector3Int> positions)
    {
        if (instance != null)
        {
            instance.removedTiles.AddRange(positions);
            foreach (var item in positions)
            {
                instance.removableTilemap.SetTile(item, null);
            }
        }
    }

    static public List<Vector3Int> GetCurrentRemovedTiles()
    {
        // Returns a copy, so callers cannot change the internal list; returns an empty list when
        // there is no instance.
        return new List<Vector3Int>(instance?.removedTiles ?? new List<Vector3Int>());
    }

    #region MonoBehaviour

    void Awake()
    {
        lastDamageID = -1;
        instance = this;
        removedTiles = new List<Vector3Int>();
    }

    /// <summary>
    /// Requires instance to be set.
    /// </summary>
    static public void EnableCovers(bool enabled = true, bool show = true)
    {
        instance.transparentCoversTilemap.Show(show, true);
        instance.transparentCoversTilemap.enabled = enabled;
    }

    static public void EnableCollisions(bool enable = true)
    {
        // Both tilemaps need a Collider2D on their own GameObject.
        instance.solidGroundTilemap.GetComponent<Collider2D>().enabled = enable;
        instance.removableTilemap.GetComponent<Collider2D>().enabled = enable;
    }

    #endregion

    #region Actions made by player

    void OnDamage(Damage damage)
    {
        CutGrassTile(damage.position, damage.ID);
    }

    void CutGrassTile(Vector2 worldPosition, int ID)
    {
        var cellPosition = removableTilemap.WorldToCell(worldPosition);
        var grassTile = removableTilemap.GetTile(cellPosition);

        // Passes for a new damage ID, or for any ID while isSuperLonk is true. For example, a
        // damage with ID 7 that hits a tile blocks later ID 7 hits until a different ID hits a
        // tile.
        if (lastDamageID != ID || Hero.instance.isSuperLonk)
        {
            if (grassTile != null)
            {
                // The ID is recorded for any tile, not only leaves, so hitting another kind of
                // tile also uses up that damage.
                lastDamageID = ID;
                // Only tiles whose asset name contains "Leaves" are cut.
                if (grassTile.name.Contains("Leaves"))
                {
                    removedTiles.Add(cellPosition);
                    removableTilemap.SetTile(cellPosition, null);
                    DisplayLeafParticles(cellPosition); 
                }
            }
        }
    }

    public void RemoveTile(Vector3Int cellPostion)
    {
        // Effects are chosen first because DisplayFX reads the tile that the next line clears.
        DisplayFX(cellPostion);
        removableTilemap.SetTile(cellPostion, null);
        // The cell is recorded even if it was already empty.
        removedTiles.Add(cellPostion);
    }

    void DisplayFX(Vector3Int cellPostion)
    {
        var tileRemoved = removableTilemap.GetTile(cellPostion);
        // Only tiles whose name contains "Dirt" trigger dig particles.
        if (tileRemoved != null && tileRemoved.name.Contains("Dirt"))
        {
            DisplayDigParticles(cellPostion);
        }
    }

    void DisplayLeafParticles(Vector3Int tilePosition)
    {
        if (leafParticlesPrefab != null)
        {
            // CellToWorld gives the cell's lower-left corner, so adding 0.5 on x and y centres the
            // effect in a one-unit cell.
            var particles = Instantiate(leafParticlesPrefab, removableTilemap.CellToWorld(tilePosition) + new Vector3(0.5f, 0.5f), Quaternion.identity);
            // The prefab must have an AudioSource; its pitch varies from 0.85 to 1.15.
            particles.GetComponent<AudioSource>().PlayRandomPitch(0.85f, 1.15f);
        }
    }

    void DisplayDigParticles(Vector3Int tilePosition)
    {
        if (digParticles != null)
        {
            // One shared particle system is moved to the cell corner plus inTileDigEffectPosition
            // and replayed.
            digParticles.transform.position = removableTilemap.CellToWorld(tilePosition) + (Vector3)inTileDigEffectPosition;
            digParticles.Play();
        }
    }

    #endregion
}
