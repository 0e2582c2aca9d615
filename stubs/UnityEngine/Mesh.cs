// Stand-in for the Unity engine's Mesh and MeshFilter: data holders of the vertices; nothing is
// rendered.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; } = new Mesh();
    }
}
