/*
 * Stands in for UnityEngine.Debug for code in the global namespace. Each Log, LogError and
 * LogWarning overload forwards to Unity's logger only when isDebugBuild is true, so all output is
 * silent by default.
 */
using System;
using System.Diagnostics;
using UnityEngine;

public static class Debug
{
    /// <summary>
    /// Starts false; setting it true lets every message reach the Unity console.
    /// </summary>
    public static bool isDebugBuild = false;

    public static void Log(object message)
    {
        if (isDebugBuild) UnityEngine.Debug.Log(message);
    }

    public static void Log(object message, UnityEngine.Object context)
    {
        if (isDebugBuild) UnityEngine.Debug.Log(message, context);
    }

    public static void LogError(object message)
    {
        if (isDebugBuild) UnityEngine.Debug.LogError(message);
    }

    public static void LogError(object message, UnityEngine.Object context)
    {
        if (isDebugBuild) UnityEngine.Debug.LogError(message, context);
    }

    public static void LogWarning(object message)
    {
        // Warnings forward the message's text rather than the object itself.
        if (isDebugBuild) UnityEngine.Debug.LogWarning(message.ToString());
    }

    public static void LogWarning(object message, UnityEngine.Object context)
    {
        if (isDebugBuild) UnityEngine.Debug.LogWarning(message.ToString(), context);
    }

}
