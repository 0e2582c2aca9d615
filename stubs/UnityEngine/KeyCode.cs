// Stand-in for the Unity engine's KeyCode: the keys the game's code names (and the letter keys its
// cheat-code reader scans).
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Minus = 45,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }
}
