// Stand-in for Platformer PRO (StandardInputData): plain stand-in, a saved input configuration the
// game's inputs refuse to load.
namespace PlatformerPro
{
    public class StandardInputData
    {
    }
}
