using System.IO;
using System.Linq;
using UnityEngine;

// The engine's state (time, saved settings, the scene, GameController) is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from clean engine state and builds its scene as the example's host does.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        System.Console.SetOut(output);
        PlayerPrefs.Load(Path.GetTempFileName());
        Time.time = 0;
        Time.timeScale = 1;
        Input.acceleration = default;
        GameController.currentTrackIndex = GameController.maxTrackIndex = GameController.currentTruckIndex = 0;
        GameController.verticalAxis = 0;
        GameController.haveVerticalAxisInput = GameController.haveBreakAxis = GameController.gamePaused = false;
        Scenes.Register();
    }

    protected static void Load(string scene)
    {
        Engine.Load(scene);
        Engine.Step(Program.Frame);
    }

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines)
        {
            Program.Run(line);
        }
    }

    /// <summary>
    /// Loads the game, picks track 0 and waits out the countdown.
    /// </summary>
    protected static void StartRace()
    {
        Load("game");
        Run("ScreensController.SelectTrack 0", "wait 4.1");
    }

    protected static T Find<T>()
    {
        return Engine.Components.OfType<T>().First();
    }
}
