// Stand-in for the Unity engine's ColorUtility: working replacement of the hex conversion the game
// writes into rich text.
namespace UnityEngine
{
    public static class ColorUtility
    {
        /// <summary>"RRGGBB" in upper-case hex, each channel clamped to 0..1 and rounded to 0..255.</summary>
        public static string ToHtmlStringRGB(Color color) =>
            $"{Channel(color.r):X2}{Channel(color.g):X2}{Channel(color.b):X2}";

        static int Channel(float value) => Mathf.RoundToInt(Mathf.Clamp01(value) * 255f);
    }
}
