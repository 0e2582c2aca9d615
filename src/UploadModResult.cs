/*
 * Pairs a character mod item with whether its upload succeeded.
 */
using System;
using SQLite4Unity3d;
using Proto.Paths;
using RSG;
using UnityEngine;
using Sirenix.OdinInspector;

[System.Serializable]
public class UploadModResult
{
    public CharacterModItem item;
    public bool success;

    public UploadModResult(CharacterModItem item, bool success)
    {
        this.item = item;
        this.success = success;
    }
}
