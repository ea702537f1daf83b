/*
 * Tracks one racer's progress around the circuit. Awake collects the SphereCollider transforms
 * under the scene object named "Path" as the ordered checkpoint list. CheckPoint triggers call
 * IncreaseCheckpointIndex, which wraps past the last point and counts a lap in circleIndex. An
 * optional arrow is turned towards the next checkpoint each frame.
 */
using System;
using UnityEngine;

public class PositionController : MonoBehaviour
{
    private Transform[] path;

    public Transform pathGroup;
    public int currentPathIndex;
    public int circleIndex;
    public Transform arrow;

    public float distanceFromPath = 5;

    // Use this for initialization
    void Awake ()
	{
	    pathGroup = GameObject.Find("Path").transform;
        SetupPath();
    }

    private void SetupPath()
    {
        // Inactive children are included too. Hierarchy order sets the checkpoint sequence, which
        // each CheckPoint.pointIndex must follow.
        var points = pathGroup.GetComponentsInChildren<SphereCollider>(true);

        Array.Resize(ref path, points.Length);
        for (int i = 0; i < points.Length; i++)
        {
            path[i] = points[i].transform;
        }
    }

    public Transform[] GetPath()
    {
        return path;
    }

	// Update is called once per frame
	void Update () {
	    
        if(arrow == null)
            return;

        if (currentPathIndex <= path.Length)
        {
            arrow.LookAt(path[currentPathIndex]);
        }       
        else
        {
            arrow.LookAt(path[0]);
        }
	}

    public void IncreaseCheckpointIndex()
    {
        currentPathIndex++;

        // For example, with 10 points, index 9 becomes 10, wraps to 0 and adds one to the lap
        // count.
        if (currentPathIndex >= path.Length)
        {
            currentPathIndex = 0;
            circleIndex++;
        }
    }
}
