// Stand-in for the Unity engine's tilemaps (UnityEngine.Tilemaps): plain stand-in. A tilemap is a
// grid of one-unit cells placed at its transform, holding tiles by cell.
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

        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null) tiles.Remove(position);
            else tiles[position] = tile;
        }
    }
}
