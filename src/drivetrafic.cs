using UnityEngine;

public class drivetrafic : MonoBehaviour {
	public float speed;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves along local x at speed units per second, independent of frame rate.
		transform.Translate (Time.deltaTime*speed, 0, 0);
	}
}
