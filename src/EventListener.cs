/*
 * Pairs a target GameObject with a callback taking a T value.
 */
using System;
using UnityEngine;

public class EventListener<T>
{
    public GameObject target;
    public Action<T> callback;
}
