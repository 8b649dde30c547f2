using UnityEngine;

public class Ponit : MonoBehaviour {
	public bool Assigned;
	// Use this for initialization
	void Start () {
		// Resets Assigned at start, overriding any value set in the Inspector.
		Assigned = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
