/*
 * An empty MonoBehaviour; attaching it adds no behavior of its own.
 */
using UnityEngine;

namespace Proto
{
    public class PrototypeInitializerOnEditor : MonoBehaviour
    {

    }
}
