/*
 * Fills every slot of an array with one value and returns that same array.
 */
using UnityEngine;

public static class ArrayExtensions
{
    public static T[] Populate<T>(this T[] array, T elem)
    {
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = elem;
        }

        return array;
    }
}
