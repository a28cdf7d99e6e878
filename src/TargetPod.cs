using UnityEngine;

public class TargetPod : MonoBehaviour {
	
	public GameObject  arrowTarget;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Turns to face arrowTarget every frame. arrowTarget must be assigned.
		transform.LookAt(arrowTarget.transform);
	}
}
