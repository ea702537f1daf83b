/*
 * Acts as one trigger gate on the racing line. When a car enters and the car's PositionController
 * is expecting this gate's pointIndex, it records the car and lap and advances that controller by
 * one checkpoint. Each car counts at most once per lap here.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CheckPoint : MonoBehaviour
{
    /// <summary>
    /// Must equal this gate's position in the path order that PositionController builds, or no car
    /// will ever match it.
    /// </summary>
    public int pointIndex = 0;

    [Serializable]
    private class CarPosition
    {
        public GameObject car;
        public int circle;
    }
    private List<CarPosition> positions = new List<CarPosition>();

	// Use this for initialization
	void Start ()
	{
	    
	}
	
    void OnTriggerEnter(Collider coll)
    {
        // Every collider entering the trigger is assumed to carry a PositionController. The match
        // uses the car's current lap, so the same car is counted again on its next lap.
        if (!positions.Exists(t => t.car == coll.gameObject && coll.GetComponent<PositionController>().circleIndex == t.circle))
        {
            if (coll.GetComponent<PositionController>().currentPathIndex == pointIndex)
            {
                positions.Add(new CarPosition { car = coll.gameObject, circle = coll.GetComponent<PositionController>().circleIndex });
                coll.GetComponent<PositionController>().IncreaseCheckpointIndex();
            }
        }
    }
}
