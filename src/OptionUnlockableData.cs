/*
 * Holds IUnlockable entries through Odin serialization, which interface-typed lists need.
 */
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System.Collections.Generic;
using UnityEngine;

public class OptionUnlockableData : SerializedMonoBehaviour
{
    [OdinSerialize]
    private List<IUnlockable> data;

    public List<IUnlockable> Data { get => data; }
}
