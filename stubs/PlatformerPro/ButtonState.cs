// Stand-in for Platformer PRO (ButtonState): plain stand-in. The state of an input button in the
// current frame: idle, pressed this frame, held, released this frame.
namespace PlatformerPro
{
    public enum ButtonState
    {
        BIdle,
        BDown,
        BHeld,
        BUp
    }
}
