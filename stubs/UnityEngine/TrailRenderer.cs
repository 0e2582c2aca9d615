// Stand-in for the Unity engine's TrailRenderer: a data holder; nothing is rendered.
namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
    }
}
