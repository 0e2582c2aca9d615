// Stand-in for the Unity engine's LineRenderer: plain stand-in, a data holder for the points and
// width it would draw.
namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];

        public float widthMultiplier { get; set; } = 1f;

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }
}
