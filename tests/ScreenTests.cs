/*
 * Walks the game scene's menu flow from the first screen through truck and track selection to the
 * race cameras and pause menu, then checks truck locks, track lock buttons, the truck spawn and
 * the chase camera views. Commands go through Run to ScreensController, SelectTruckScreen and
 * CarCamera, and results are read from the static GameController state that SceneTest resets.
 */
using System.Linq;
using UnityEngine;

public class ScreenTests : SceneTest
{
    [Fact]
    public void ScreensLeadFromTheMenuToTheRaceAndPause()
    {
        Load("game");
        var screens = Find<ScreensController>();
        Assert.True(screens.firstScreen.activeSelf);
        Assert.True(GameController.gamePaused);

        // The move to truck selection takes about a second: at 0.5 s the camera is between x 2 and
        // 4 and the screen is still hidden, and by 1.1 s the screen is shown with the camera near
        // waypoint 1.
        Run("ScreensController.ToSelectTruck true", "wait 0.5");
        Assert.False(screens.truckSelectionScreen.activeSelf);
        Assert.InRange(screens.menuUICamera.transform.position.x, 2, 4);
        Run("wait 0.6");
        Assert.True(screens.truckSelectionScreen.activeSelf);
        Assert.True(Vector3.Distance(screens.waypoints[1].position, screens.menuUICamera.transform.position) < 0.3f);

        // Opening track selection clears verticalAxis, and neither SelectTrack -1 nor the locked
        // track 1 spawns a truck.
        GameController.verticalAxis = 1;
        Run("ScreensController.ToSelectTrack", "ScreensController.SelectTrack -1", "ScreensController.SelectTrack 1");
        Assert.Equal(0, GameController.verticalAxis);
        Assert.True(screens.trackSelectionScreen.activeSelf);
        Assert.True(GameController.truck == null);

        // Starting a race swaps the menu camera for the game camera; ShowPause true hides the
        // resume button, false shows it, and Continue unpauses and closes the pause screen.
        Run("ScreensController.SelectTrack 0");
        Assert.True(screens.gameUICamera.gameObject.activeSelf);
        Assert.False(screens.menuUICamera.gameObject.activeSelf);
        Run("ScreensController.ShowPause true");
        Assert.False(screens.resumeGameButton.activeSelf);
        Run("ScreensController.ShowPause false");
        Assert.True(screens.resumeGameButton.activeSelf);
        Run("ScreensController.Continue");
        Assert.False(GameController.gamePaused);
        Assert.False(screens.pauseScreen.activeSelf);
    }

    [Fact]
    public void OnlyTheFirstTruckCanBePlayed()
    {
        Load("game");
        Run("ScreensController.ToSelectTruck false", "");
        var screen = Find<SelectTruckScreen>();
        var bars = new[] { screen.speedProgressBar, screen.accelerationProgressBar, screen.powerProgressBar, screen.capacityProgressBar };
        // Each stat bar's filler width lies between 2 and 200.
        Assert.All(bars, bar => Assert.InRange(bar.progressbarFiller.rectTransform.sizeDelta.x, 2, 200));

        // Three steps forward end at index 2, not past it, showing only the last truck with its
        // lock and no play button; three steps back end at 0, whose truck can be played.
        Run("SelectTruckScreen.SelectNextTruck", "SelectTruckScreen.SelectNextTruck", "SelectTruckScreen.SelectNextTruck");
        Assert.Equal(2, GameController.currentTruckIndex);
        Assert.Equal(new[] { false, false, true }, screen.trucks.Select(t => t.activeSelf));
        Assert.True(screen.lockIcon.activeSelf);
        Assert.False(screen.playButton.activeSelf);

        Run("SelectTruckScreen.SelectPreviousTruck", "SelectTruckScreen.SelectPreviousTruck", "SelectTruckScreen.SelectPreviousTruck");
        Assert.Equal(0, GameController.currentTruckIndex);
        Assert.True(screen.trucks[0].activeSelf);
        Assert.False(screen.lockIcon.activeSelf);
        Assert.True(screen.playButton.activeSelf);
    }

    [Fact]
    public void TrackLocksFollowTheUnlockedTracksEachTimeTheScreenOpens()
    {
        Load("game");
        var screen = Find<SelectTrackScreen>();
        // An active button marks a locked track: with maxTrackIndex 1 only the third is active,
        // and after raising it to 2 reopening the screen clears them all, so the locks are
        // refreshed on every opening.
        GameController.maxTrackIndex = 1;
        Run("ScreensController.ToSelectTrack");
        Assert.Equal(new[] { false, false, true }, screen.buttons.Select(b => b.activeSelf));
        GameController.maxTrackIndex = 2;
        Run("ScreensController.ToSelectTruck false", "ScreensController.ToSelectTrack");
        Assert.Equal(new[] { false, false, false }, screen.buttons.Select(b => b.activeSelf));
    }

    [Fact]
    public void TheTruckSpawnsAtTheTrackStartAndTheCameraFollowsIt()
    {
        Load("game");
        GameController.maxTrackIndex = 2;
        Run("ScreensController.SelectTrack 2");
        var truck = GameController.truck;
        var camera = Find<CarCamera>();
        // The truck spawns at the chosen track's start position and the camera sits on the truck's
        // normal child.
        Assert.Equal(Find<TracksController>().startPositions[2].position, truck.transform.position);
        Assert.Equal(truck.transform.Find("normal").position, camera.transform.position);

        // Restart destroys the truck and spawns a new one, and the camera's car is pointed at the
        // new truck.
        Run("ScreensController.Restart");
        Assert.True(truck == null);
        Assert.Equal(GameController.truck.transform, camera.car);

        // The lazy Select runs once inside ToArray; each press steps to the next view, cabin,
        // driverDoor, hood, normal, and a fifth press returns to cabin with the camera on the
        // cabin child.
        var views = Enumerable.Range(0, 4).Select(i =>
        {
            Run("CarCamera.ChangeCameraState");
            return camera.cameraState;
        });
        Assert.Equal(new[] { CameraStates.cabin, CameraStates.driverDoor, CameraStates.hood, CameraStates.normal }, views.ToArray());
        Run("CarCamera.ChangeCameraState");
        Assert.Equal(GameController.truck.transform.Find("cabin").position, camera.transform.position);
    }
}
