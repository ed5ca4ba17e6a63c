/*
 * Enum helpers that pick a random value from index min upward, or step to the next declared value
 * and wrap around.
 */
using System;
using UnityEngine;

public  static class Generic  {

    public static T GetRandomEnum<T>(int min)
    {
        Array values = Enum.GetValues(typeof(T));

        // The int Range excludes Length, so the picked index runs from min to Length - 1.
        T result = (T)values.GetValue(UnityEngine.Random.Range(min, values.Length));

        return result;
    }

    public static T Next<T>(this T src) where T : struct
    {
        if (!typeof(T).IsEnum) throw new ArgumentException(String.Format("Argumnent {0} is not an Enum", typeof(T).FullName));

        T[] Arr = (T[])Enum.GetValues(src.GetType());
        int j = Array.IndexOf<T>(Arr, src) + 1;
        // Wraps past the end, so calling Next on LevelStates.pause returns initializing.
        return (Arr.Length == j) ? Arr[0] : Arr[j];
    }
}
