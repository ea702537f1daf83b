using UnityEngine;

public class init : MonoBehaviour {
    public GameObject prefab;
	// Use this for initialization
	void Awake () {
        // Creates one copy of the prefab each time this object wakes.
        Instantiate(prefab);
	}
}
