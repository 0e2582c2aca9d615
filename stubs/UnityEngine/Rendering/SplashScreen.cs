// Stand-in for the Unity engine's splash screen (UnityEngine.Rendering): plain stand-in; the
// console player shows no splash, so it is finished at once.
namespace UnityEngine.Rendering
{
    public static class SplashScreen
    {
        public static bool isFinished => true;

        public static void Begin() { }
        public static void Draw() { }
    }
}
