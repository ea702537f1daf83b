/*
 * Acts as the race HUD and input bridge. Each frame it ranks the player against the bots, updates
 * the place and lap text, and ends the race after the third lap. It also publishes a smoothed
 * throttle value and the brake and throttle-held flags into GameController, where CarController
 * reads them. UI buttons call the Start/Stop methods to set a throttle target that Update ramps
 * towards over one second. StartGame depends on GameController.truck already being spawned, then
 * runs a four-second countdown that unpauses the game.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameUIController : MonoBehaviour
{
    public Text position;
    public Text laps;
    public Text timer;
    public Text timer1;

    public GameObject ToSelectTrackButton;
    public ScreensController screensController;

    public GameObject pausemenu;

    public CarCamera playerCarCamera;

    public AICarScript[] bots;
    public PositionController playerPosition;

    /// <summary>
    /// The ramp runs from _currentAxis towards _axis, starting at time.
    /// </summary>
    private float _currentAxis;
    private float _axis;
    private bool _haveVerticalAxisInput;
    private bool _haveBreakAxisInput;
    /// <summary>
    /// Set once a result is shown so the ranking stops overwriting it. StartGame clears it.
    /// </summary>
    private bool _raceFinished;
    float time;

  

    public AudioClip soundWin;
    public AudioClip soundFail;
    public AudioClip soundTimer;

	// Update is called once per frame
    private static float lastTimeScale = 0;
	void Update ()
    {
        CheckPosition();

	    // Lerp clamps its fraction, so the ramp lasts one second. For example, 0.25 s after
	    // pressing forward with value 1, the throttle is 0.25.
	    GameController.verticalAxis = Mathf.Lerp(_currentAxis, _axis, Time.time - time);
        GameController.haveVerticalAxisInput = _haveVerticalAxisInput;
        GameController.haveBreakAxis = _haveBreakAxisInput;
    }

    private void CheckPosition()
    {
        if (_raceFinished)
        {
            return;
        }

        // Starts from last place out of five, matching the "/5" text, and moves up one for each
        // bot the player is ahead of. A bot is behind if it is on an earlier lap, at an earlier
        // checkpoint on the same lap, or farther from the same next checkpoint.
        int place = 5;
        foreach (var bot in bots)
        {
            if (bot.circleIndex < playerPosition.circleIndex)
            {
                place--;
            }
            else if (bot.circleIndex == playerPosition.circleIndex && bot.currentPathIndex < playerPosition.currentPathIndex)
            {
                place--;
            }
            else if (bot.circleIndex == playerPosition.circleIndex && bot.currentPathIndex == playerPosition.currentPathIndex)
            {
                // Both racers head for the same checkpoint, so the one farther from it is behind.
                if (Vector3.Distance(bot.transform.position, bot.GetPath()[bot.currentPathIndex].transform.position) >
                    Vector3.Distance(
                        playerPosition.transform.position,
                           playerPosition.GetPath()[playerPosition.currentPathIndex].transform.position))
                {
                    place--;
                }
            }
        }

        position.text = "Position: " + place.ToString() +"/5";
        // circleIndex counts finished laps, so the display adds one. After the first lap it shows
        // "Laps: 2/3".
        laps.text = "Laps: " + (playerPosition.circleIndex + 1).ToString() + "/3";

        // circleIndex 3 means three laps are finished. Finishing first counts as a win and unlocks
        // the next track through maxTrackIndex. Either outcome pauses the game and shows the pause
        // screen without its resume button.
        if (playerPosition.circleIndex == 3 && place == 1)
        {          
            _raceFinished = true;
            timer.gameObject.SetActive(true);
            timer.text = "You win";
            laps.text = "Laps: " + 3 + "/3";
            audio.clip = soundWin;
            audio.Play();
            GameController.maxTrackIndex++;
            GameController.gamePaused = true;
            screensController.ShowPause(true);
        }else
        if (playerPosition.circleIndex == 3)
        {
            _raceFinished = true;
            timer1.gameObject.SetActive(true);
            timer1.text = "You lose";
            GameController.gamePaused = true;
            audio.clip = soundFail;
            laps.text = "Laps: " + 3 + "/3";
            audio.Play();
            screensController.ShowPause(true);
        }
        else
        if (playerPosition.circleIndex < 3)
        {
            // The button to return to track selection stays hidden while the race is running.
            ToSelectTrackButton.SetActive(false);
        }
        
    }

    /// <summary>
    /// The ramp always starts from 0 here, not from the current throttle.
    /// </summary>
    public void StartChangeVerticalAxis(int value)
    {
        _haveVerticalAxisInput = true;
        _currentAxis = 0;
        _axis = value;
        time = Time.time;
    }

    /// <summary>
    /// Ramps from the throttle currently published back down to 0 over one second.
    /// </summary>
    public void StopChangeVerticalAxis()
    {
        _haveVerticalAxisInput = false;
        _currentAxis = GameController.verticalAxis;
        _axis = 0;
        time = Time.time;
    }

    /// <summary>
    /// CarController gives this flag priority over both throttle and coasting deceleration.
    /// </summary>
    public void StartChangeBreakAxis()
    {
        _haveBreakAxisInput = true;
    }

    public void StopChangeBreakAxis()
    {
        _haveBreakAxisInput = false;
    }

    public void StartGame()
    {
        foreach (var bot in bots)
        {
            bot.SetToStart();
        }
        // TracksController.StartGame must already have spawned the truck, as
        // ScreensController.SelectTrack ensures by calling it first.
        playerPosition = GameController.truck.GetComponent<PositionController>();
        _raceFinished = false;
        timer1.gameObject.SetActive(false);
        // The countdown runs on its own host object, which removes itself when the countdown ends.
        Coroutiner.StartCoroutine(StartTimerCoroutine());
    }

    IEnumerator StartTimerCoroutine()
    {        
        lastTimeScale = Time.timeScale;
        // Shows 3, 2 and 1, then "GO" during the last second. With 3.5 s left the text is "3";
        // with 0.6 s left it is "GO".
        float waitTime = Time.time + 4;
        timer.gameObject.SetActive(true);
        audio.clip = soundTimer;
        audio.Play();

        while (true)
        {
            if (waitTime < Time.time)
            {
                // SelectTrack left the game paused, so the car can drive only from this point.
                GameController.gamePaused = false;
                timer.gameObject.SetActive(false);
                yield break;
            }
            else
            {
                if (waitTime - Time.time < 1)
                {
                    timer.text = "GO";
                }
                else
                {
                    timer.text = ((int)(waitTime - Time.time)).ToString();
                }
            }

            yield return 0;

            // Opening the pause menu freezes time. Because Time.time stops while the time scale is
            // 0, the countdown also halts until the menu closes.
            if (pausemenu.activeSelf)
            {
                lastTimeScale = Time.timeScale;
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
            }
        }
    }
}
