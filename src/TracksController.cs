/*
 * Spawns the selected truck prefab at the selected track's start transform, replacing any earlier
 * truck. It then points the car camera at the new truck and publishes it as GameController.truck
 * for GameUIController.
 */
using UnityEngine;

public class TracksController : MonoBehaviour 
{
    public CarCamera carCamera;
    public GameObject[] trucksPrefabs;
    public Transform[] startPositions;
    public Transform[] finishPositions;

	public void StartGame () {
        if (GameController.truck != null)
        {
            // Unity defers Destroy until the end of the frame, so the old truck is still in the
            // scene for the rest of this frame.
            Destroy(GameController.truck);
        }

        GameObject go = Instantiate(trucksPrefabs[GameController.currentTruckIndex]) as GameObject;
        go.transform.position = startPositions[GameController.currentTrackIndex].position;
        go.transform.rotation = startPositions[GameController.currentTrackIndex].rotation;

        carCamera.car = go.transform;
        GameController.truck = go;
	    carCamera.SetupTargets();
	}	
}
