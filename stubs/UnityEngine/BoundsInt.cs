// Stand-in for the Unity engine's BoundsInt: working value type, a box of grid cells.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct BoundsInt
    {
        public Vector3Int position;
        public Vector3Int size;

        public BoundsInt(Vector3Int position, Vector3Int size) { this.position = position; this.size = size; }

        /// <summary>Every cell in the box, x fastest, then y, then z.</summary>
        public IEnumerable<Vector3Int> allPositionsWithin
        {
            get
            {
                for (int z = 0; z < size.z; z++)
                    for (int y = 0; y < size.y; y++)
                        for (int x = 0; x < size.x; x++)
                            yield return position + new Vector3Int(x, y, z);
            }
        }
    }
}
