/*
 * Holds inspector references and a doAnimations toggle for the life scene; this class has no
 * behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class LifeSceneDebug : MonoBehaviour
{
    public bool doAnimations;
    public LifeCount currentLife;
    public LifeCounterAnimations counterAnimations;
    public GameObject buttons;
    public List<GameObject> counters;
}
