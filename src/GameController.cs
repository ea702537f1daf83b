/*
 * Holds static state shared between the menus, the HUD, the spawner and the car: the selected
 * track and truck, the spawned truck, the smoothed throttle and brake input, and the pause flag.
 */
using UnityEngine;

public static class GameController
{
    public static int currentTrackIndex = 0;
    /// <summary>
    /// The highest unlocked track. It rises on each race win, and SelectTrack rejects indices above
    /// it.
    /// </summary>
    public static int maxTrackIndex = 0;

    public static int currentTruckIndex = 0;
    public static GameObject truck;

    public static float verticalAxis = 0;
    public static bool haveVerticalAxisInput = false;

    public static bool haveBreakAxis = false;

    /// <summary>
    /// Per-track bot speeds, indexed by currentTrackIndex.
    /// </summary>
    public static int[] botsSpeed = new []{25, 30, 35};

    public static bool gamePaused = false;
}
