/*
 * Runs races on the game scene through SceneTest commands such as wait, goto with an index into
 * Scenes.points, rpm and tilt, where an empty line steps one frame. The tests check the countdown
 * and pause, throttle easing, lap counting with its win or lose result, wheel torques and
 * steering, checkpoint order, bot movement and ranking, and impact sounds. StartRace leaves a race
 * running on track 0 with the countdown over.
 */
using System.Collections.Generic;
using UnityEngine;

public class RaceTests : SceneTest
{
    [Fact]
    public void CountdownStartsTheRaceAndThePauseMenuFreezesIt()
    {
        Load("game");
        Run("ScreensController.SelectTrack 0");
        var ui = Find<GameUIController>();
        Assert.Equal("3", ui.timer.text);
        Assert.Contains("Sound: countdown", output.ToString());

        // Pausing in the countdown sets timeScale to 0, so two seconds of waiting leave the timer
        // at 3; after Continue one second shows 2, two more show GO and one more hides the timer.
        Run("ScreensController.ShowPause false", "wait 2");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("3", ui.timer.text);
        Run("ScreensController.Continue", "wait 1");
        Assert.Equal("2", ui.timer.text);
        Run("wait 2");
        Assert.Equal("GO", ui.timer.text);
        Run("wait 1");
        Assert.False(ui.timer.gameObject.activeSelf);
    }

    [Fact]
    public void ThrottleEasesInAndOut()
    {
        StartRace();
        // Holding full throttle for 0.5 s brings the axis to about half, and after release it
        // falls at a similar pace, reaching 0 and clearing the input flag.
        Run("GameUIController.StartChangeVerticalAxis 1", "wait 0.5");
        Assert.InRange(GameController.verticalAxis, 0.4f, 0.6f);
        Assert.True(GameController.haveVerticalAxisInput);
        Run("wait 0.6", "GameUIController.StopChangeVerticalAxis", "wait 0.5");
        Assert.InRange(GameController.verticalAxis, 0.4f, 0.6f);
        Run("wait 0.6");
        Assert.Equal(0, GameController.verticalAxis);
        Assert.False(GameController.haveVerticalAxisInput);
    }

    static void DriveLaps(int laps)
    {
        // Each lap visits every point in order, wrapping with the modulo; with 4 points,
        // DriveLaps(2) visits 0,1,2,3,0,1,2,3.
        for (int i = 0; i < laps * Scenes.points.Length; i++)
        {
            Run("goto " + i % Scenes.points.Length);
        }
    }

    [Fact]
    public void ThreeLapsInFirstPlaceWin()
    {
        StartRace();
        var ui = Find<GameUIController>();
        Assert.Equal("Position: 1/5", ui.position.text);
        // The counter reads Laps 3/3 after two full laps, so the start counts as lap 1; the third
        // lap ends in a win that unlocks track 1 and leaves the game paused with no resume button.
        DriveLaps(2);
        Assert.Equal("Laps: 3/3", ui.laps.text);
        DriveLaps(1);
        Assert.Equal("You win", ui.timer.text);
        Assert.True(ui.timer.gameObject.activeSelf);
        Assert.Contains("Sound: win", output.ToString());
        Assert.Equal(1, GameController.maxTrackIndex);
        Assert.True(GameController.gamePaused);
        Assert.False(Find<ScreensController>().resumeGameButton.activeSelf);
    }

    [Fact]
    public void ThreeLapsBehindABotLose()
    {
        StartRace();
        // Waiting 25 s lets a bot finish first, so three laps give You lose on timer1, no unlock
        // and the pause screen; Restart hides the message.
        Run("wait 25");
        DriveLaps(3);
        var ui = Find<GameUIController>();
        Assert.Equal("You lose", ui.timer1.text);
        Assert.True(ui.timer1.gameObject.activeSelf);
        Assert.Contains("Sound: fail", output.ToString());
        Assert.Equal(0, GameController.maxTrackIndex);
        Assert.True(Find<ScreensController>().pauseScreen.activeSelf);
        Run("ScreensController.Restart");
        Assert.False(ui.timer1.gameObject.activeSelf);
    }

    [Fact]
    public void MotorBrakesAndSteeringFollowTheControls()
    {
        StartRace();
        var car = GameController.truck.GetComponent<CarController>();
        // After 1.1 s of full throttle at rpm 300, speed reads 54 and rear motor torque 50 with no
        // brake, while rpm 1000 and -300 each bring motor torque to 0.
        Run("GameUIController.StartChangeVerticalAxis 1", "wait 1.1", "rpm 300");
        Assert.Equal(54, car.currentSpeed);
        Assert.Equal(50, car.wheelRearLeft.motorTorque);
        Assert.Equal(0, car.wheelRearRight.brakeTorque);
        Run("rpm 1000");
        Assert.Equal(0, car.wheelRearRight.motorTorque);
        Run("rpm -300");
        Assert.Equal(0, car.wheelRearLeft.motorTorque);

        // Braking puts 100 on the rear brakes; with brake and throttle both released the rear
        // brake sits at 30.
        Run("GameUIController.StartChangeBreakAxis", "");
        Assert.Equal(100, car.wheelRearLeft.brakeTorque);
        Run("GameUIController.StopChangeBreakAxis", "GameUIController.StopChangeVerticalAxis", "");
        Assert.Equal(30, car.wheelRearRight.brakeTorque);

        // Tilt 0.5 steers 5 degrees at rpm 0 but only 0.5 at rpm 3000.
        Run("rpm 0", "tilt 0.5");
        Assert.Equal(5, car.wheelFrontLeft.steerAngle, 3);
        Run("rpm 3000");
        Assert.Equal(0.5f, car.wheelFrontRight.steerAngle, 3);

        Run("ScreensController.ShowPause false");
        // Opening the pause menu sets the rear brakes to infinity.
        Assert.Equal(float.PositiveInfinity, car.wheelRearLeft.brakeTorque);
    }

    [Fact]
    public void CheckpointsCountOnlyTheExpectedPointOncePerLap()
    {
        StartRace();
        var player = GameController.truck.GetComponent<PositionController>();
        // Only the expected next point counts: point 1 before point 0 is ignored, and a repeat of
        // 0 after 1 is ignored too; passing point 3 wraps the index to 0 and raises the lap to 1.
        Run("goto 1");
        Assert.Equal(0, player.currentPathIndex);
        Run("goto 0", "goto 1", "goto 0");
        Assert.Equal(2, player.currentPathIndex);
        Run("goto 2", "goto 3");
        Assert.Equal((0, 1), (player.currentPathIndex, player.circleIndex));
        Run("goto 0");
        Assert.Equal(1, player.currentPathIndex);

        // The arrow's forward axis must point at the next path entry, index 1.
        Vector3 toPoint = player.GetPath()[1].position - player.arrow.position;
        Vector3 facing = player.arrow.rotation * new Vector3(0, 0, toPoint.magnitude);
        Assert.True(Vector3.Distance(toPoint, facing) < 0.01f);
    }

    [Fact]
    public void BotsDriveThePathAtTheTrackSpeedAndRankThePlayer()
    {
        Load("game");
        var ui = Find<GameUIController>();
        var bot = ui.bots[0];
        Vector3 start = bot.transform.position;
        // Before a track is chosen the bots stay put even while time runs.
        GameController.maxTrackIndex = 1;
        Run("wait 1");
        Assert.Equal(start, bot.transform.position);
        // Unlocking track 1 lets SelectTrack 1 through; after 4.1 s the countdown is over and one
        // frame moves the bot 0.6 units.
        Run("ScreensController.SelectTrack 1", "wait 4.1");
        Assert.Equal("Position: 1/5", ui.position.text);
        Vector3 before = bot.transform.position;
        Run("");
        Assert.Equal(0.6f, Vector3.Distance(before, bot.transform.position), 3);

        // Recording each change of currentPathIndex until the bot's lap counter leaves 0 shows it
        // visits 0,1,2,3 and back to 0 in order, by which time the player ranks 5/5.
        var points = new List<int> { 0 };
        while (bot.circleIndex == 0)
        {
            Run("");
            if (points[points.Count - 1] != bot.currentPathIndex)
            {
                points.Add(bot.currentPathIndex);
            }
        }
        Assert.Equal(new[] { 0, 1, 2, 3, 0 }, points);
        Assert.Equal("Position: 5/5", ui.position.text);

        // Restart returns the bot to its start and resets both its path and lap indices.
        Run("ScreensController.Restart");
        Assert.Equal(start, bot.transform.position);
        Assert.Equal((0, 0), (bot.currentPathIndex, bot.circleIndex));
    }

    [Fact]
    public void OnlyHitsOnObstaclesPlayTheImpactSound()
    {
        Load("game");
        // Track 2 is unlocked so it can be selected; the frame after selection plays no impact
        // sound, while moving to point 2 plays one.
        GameController.maxTrackIndex = 2;
        Run("ScreensController.SelectTrack 2", "");
        Assert.DoesNotContain("Sound: impact", output.ToString());
        Run("goto 2");
        Assert.Contains("Sound: impact", output.ToString());
    }
}
