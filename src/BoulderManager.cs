/*
 * Static access to the one live manager, which hides boulder children by index and records which
 * indices were removed. With no manager in the scene, or before Awake, removals do nothing and
 * reads return an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoulderManager : MonoBehaviour
{
    static BoulderManager instance;

    List<int> removedBoulders = new List<int>();

    void Awake()
    {
        instance = this;
    }

    public static List<int> GetCurrentRemovedBoulders()
    {
        // Returns a copy, so callers cannot change the stored list.
        return new List<int>(instance?.removedBoulders ?? new List<int>());
    }

    public static void RemoveBoulders(List<int> boulderIds)
    {
        if(instance != null)
        {
            foreach (var boulderId in boulderIds)
            {
                // Ids are child indices under this manager, so they depend on the order of its
                // children.
                instance.transform.GetChild(boulderId).gameObject.SetActive(false);
                AddRemovedBoulder(boulderId);
            }
        }
    }

    public static void AddRemovedBoulder(int id)
    {
        instance?.removedBoulders.Add(id);
    }
}
