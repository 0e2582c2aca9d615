// Stand-in for Platformer PRO (AnimationState): plain stand-in. The game names these states and
// casts its own numbers (4000, 10001, …) for custom ones.
namespace PlatformerPro
{
    public enum AnimationState
    {
        idle = 0,
        IdleToRun = 1,
        act_1 = 2
    }
}
