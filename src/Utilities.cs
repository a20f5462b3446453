using UnityEngine;

/// <summary>
/// Real time between frames, for menus and fades that run while Time.timeScale is 0.
/// </summary>
public static class Utilities
{
    static float lastRealTime;

    /// <summary>
    /// Real seconds between the last two UpdateRealTime calls.
    /// </summary>
    public static float realDeltaTime { get; private set; }

    public static void UpdateRealTime()
    {
        realDeltaTime = Time.realtimeSinceStartup - lastRealTime;
        lastRealTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// The next delta starts from now.
    /// </summary>
    public static void ClearRealTime()
    {
        lastRealTime = Time.realtimeSinceStartup;
    }
}
