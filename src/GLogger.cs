/*
 * Passes an error message on to Unity's Debug.LogError unchanged.
 */
using UnityEngine;

public static class GLogger
{
    public static void LogError(string message)
    {
        Debug.LogError(message);
    }
}
