using UnityEngine;

/// <summary>
/// Follows the player's truck from one of its camera targets, one child per CameraStates view.
/// </summary>
public class CarCamera : MonoBehaviour
{
    public Transform car;
    public CameraStates cameraState = CameraStates.normal;

    private Transform[] targets = new Transform[4];

    public void SetupTargets()
    {
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i] = car.Find(((CameraStates)i).ToString());
        }
    }

    public void ChangeCameraState()
    {
        cameraState = cameraState == CameraStates.hood ? CameraStates.normal : cameraState + 1;
    }

    void LateUpdate()
    {
        if (car == null)
        {
            return;
        }
        transform.position = targets[(int)cameraState].position;
        transform.rotation = targets[(int)cameraState].rotation;
    }
}
