/*
 * Writes a respawn message to the Unity console as an ordinary log entry.
 */
using UnityEngine;

public static class DebugTools
{
    public static void AddRespawnLogMessage(string message)
    {
        Debug.Log(message);
    }
}
