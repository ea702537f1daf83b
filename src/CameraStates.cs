/*
 * Names four camera viewpoints: normal, cabin, driver door and hood.
 */
using UnityEngine;

public enum CameraStates
{
    normal,
    cabin,
    driverDoor,
    hood
}
