// Stand-in for Platformer PRO (KeyType): plain stand-in. The game only passes key types through
// the input configuration calls it does not support, so no value is named.
namespace PlatformerPro
{
    public enum KeyType
    {
    }
}
