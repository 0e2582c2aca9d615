/*
 * Messages for a jail opening or spawning, each carrying an id, plus NO_ID, -1, for no id.
 */
using UnityEngine;

public static class SkinJailServiceUtils
{
    public static class Messages
    {
        public struct E_OnJailOpened { public int id; };
        public struct E_OnJailSpawned { public int id; };
    }

    public const int NO_ID = -1;
}
