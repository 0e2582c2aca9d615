// Stand-in for the Unity engine's tilemaps (UnityEngine.Tilemaps): plain stand-in. A tilemap is a
// grid of one-unit cells placed at its transform, holding tiles by cell; its cell bounds box them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Tilemaps
{
    public class TileBase : ScriptableObject
    {
    }

    public class Tile : TileBase
    {
        public Sprite sprite;
    }

    public class Tilemap : Component
    {
        readonly Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();

        public Color color { get; set; } = Color.white;

        public Vector3Int WorldToCell(Vector3 worldPosition) => Vector3Int.FloorToInt(worldPosition - transform.position);
        public Vector3 CellToWorld(Vector3Int cellPosition) => transform.position + (Vector3)cellPosition;

        public TileBase GetTile(Vector3Int position) => tiles.TryGetValue(position, out var tile) ? tile : null;
        public T GetTile<T>(Vector3Int position) where T : TileBase => GetTile(position) as T;
        public bool HasTile(Vector3Int position) => tiles.ContainsKey(position);

        /// <summary>The smallest box holding every tile (empty when there is none).</summary>
        public BoundsInt cellBounds
        {
            get
            {
                if (tiles.Count == 0) return new BoundsInt();
                var min = new Vector3Int(int.MaxValue, int.MaxValue, int.MaxValue);
                var max = new Vector3Int(int.MinValue, int.MinValue, int.MinValue);
                foreach (var cell in tiles.Keys)
                {
                    min = new Vector3Int(Math.Min(min.x, cell.x), Math.Min(min.y, cell.y), Math.Min(min.z, cell.z));
                    max = new Vector3Int(Math.Max(max.x, cell.x), Math.Max(max.y, cell.y), Math.Max(max.z, cell.z));
                }
                return new BoundsInt(min, new Vector3Int(max.x - min.x + 1, max.y - min.y + 1, max.z - min.z + 1));
            }
        }

        /// <summary>Rule tiles would recompute their sprites; nothing is drawn here.</summary>
        public void RefreshAllTiles() { }

        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null) tiles.Remove(position);
            else tiles[position] = tile;
        }
    }
}
