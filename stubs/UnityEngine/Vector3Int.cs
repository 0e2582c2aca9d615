// Stand-in for the Unity engine's Vector3Int: an integer point, such as a tile position.
namespace UnityEngine
{
    public struct Vector3Int
    {
        public int x, y, z;
        public Vector3Int(int x, int y, int z = 0) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x}, {y}, {z})";
    }
}
