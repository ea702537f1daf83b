/*
 * Drives the flow between menu screens and the race. It keeps one screen active at a time,
 * switches between the menu and game UI cameras, and sets GameController.gamePaused. Awake records
 * the menu camera's pose so ShowFirstScreen can restore it, and ToSelectTruck can move the camera
 * between two waypoints first. SelectTrack starts a race by spawning the truck through
 * TracksController and then starting the HUD and countdown in GameUIController, which needs that
 * truck. ShowPause, Continue and Restart handle pausing and replaying.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ScreensController : MonoBehaviour
{
    public Camera menuUICamera;
    public Camera gameUICamera;

    public GameObject firstScreen;
    public GameObject truckSelectionScreen;

    public GameObject trackSelectionScreen;
    public GameObject pauseScreen;

    public GameUIController gameUIController;
    public TracksController tracksController;

    public GameObject resumeGameButton;
    
    /// <summary>
    /// Needs at least two entries: 0 is the start pose of the camera move and 1 its end.
    /// </summary>
    public Transform[] waypoints;

    private Vector3 startPos;
    private Quaternion startRotation;


    private void Awake()
    {
        // Recorded before ShowFirstScreen, which reads it.
        startPos = menuUICamera.transform.position;
        startRotation = menuUICamera.transform.rotation;
        ShowFirstScreen();       
    }

    public void ShowFirstScreen()
    {
        firstScreen.SetActive(true);
        menuUICamera.transform.position = startPos;
        menuUICamera.transform.rotation = startRotation;
        truckSelectionScreen.SetActive(false);
        trackSelectionScreen.SetActive(false);
        menuUICamera.gameObject.SetActive(true);
        gameUICamera.gameObject.SetActive(false);
        pauseScreen.SetActive(false);
        // The menus keep the game paused so the car is braked and not driven.
        GameController.gamePaused = true;
    }

    public void ToSelectTruck(bool withAnim)
    {
        firstScreen.SetActive(false);
        trackSelectionScreen.SetActive(false);

        if (withAnim)
        {
            // The truck screen appears only after the one-second camera move finishes.
            StartCoroutine(AnimateCamera(menuUICamera.transform, waypoints[0].position, waypoints[1].position, waypoints[0].rotation, waypoints[1].rotation, 1, () =>
            {                
                truckSelectionScreen.SetActive(true);
            }));
        }
        else
        {
            truckSelectionScreen.SetActive(true);
        }
        
    }

    /// <summary>
    /// time / animTime runs from 0 towards 1. Because the step uses Time.deltaTime, the move stalls
    /// while Time.timeScale is 0.
    /// </summary>
    IEnumerator AnimateCamera(Transform target, Vector3 startPos, Vector3 finPos, Quaternion startRotation, Quaternion finRotation, float animTime, Action OnComplete)
    {
        var time = 0f;
        while (time < animTime)
        {
            target.position = Vector3.Lerp(startPos, finPos, time/animTime);
            target.rotation = Quaternion.Lerp(startRotation, finRotation, time / animTime);
            time += Time.deltaTime;
            yield return 0;
        }
        // The loop ends just short of the target, so the last pose is set here.
        target.position = finPos;
        target.rotation = finRotation;
        OnComplete();
    }

	public void ToSelectTrack () {
        pauseScreen.SetActive(false);
        gameUICamera.gameObject.SetActive(false);
        truckSelectionScreen.SetActive(false);
        trackSelectionScreen.SetActive(true);
        // Clears the shared throttle so the car does not keep driving. After this,
        // StopChangeVerticalAxis copies the 0 and ramps towards 0.
        GameController.haveVerticalAxisInput = false;
        GameController.verticalAxis = 0;
        gameUIController.StopChangeVerticalAxis();
	}
    public void SelectTrack(int index)
    {
        // -1 is ignored, and indices above maxTrackIndex are locked. With maxTrackIndex 0, only
        // track 0 starts.
        if (index == -1)
        {
            return;
        }
        if (index > GameController.maxTrackIndex)
        {
            return;
        }
        GameController.currentTrackIndex = index;
        trackSelectionScreen.SetActive(false);
        menuUICamera.gameObject.SetActive(false);
        gameUICamera.gameObject.SetActive(true);

        // The order matters: the game is paused, the truck is spawned, then the countdown starts,
        // reads GameController.truck and unpauses after four seconds.
        GameController.gamePaused = true;
        tracksController.StartGame();
        gameUIController.StartGame();
    }

    public void ShowPause(bool endGame)
    {
        resumeGameButton.SetActive(true);  

        if (endGame)
        {
            // A finished race hides the resume button so it cannot be continued.
            resumeGameButton.SetActive(false);
        }  


        GameController.gamePaused = true;
        pauseScreen.SetActive(true);
    }

    public void Continue()
    {
        GameController.gamePaused = false;
        pauseScreen.SetActive(false);
    }

    public void Restart()
    {
        // Restarting reuses SelectTrack, which destroys and respawns the truck and resets the bots
        // and the countdown.
        SelectTrack(GameController.currentTrackIndex);        
        pauseScreen.SetActive(false);
        GameController.gamePaused = true;
    }
}
