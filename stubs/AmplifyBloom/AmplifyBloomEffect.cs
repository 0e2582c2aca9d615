// Stand-in for Amplify Bloom (AmplifyBloomEffect): plain stand-in, a camera effect component that
// can be switched on and off; nothing is rendered.
using UnityEngine;

namespace AmplifyBloom
{
    public class AmplifyBloomEffect : MonoBehaviour
    {
    }
}
