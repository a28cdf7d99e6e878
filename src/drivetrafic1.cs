using UnityEngine;

public class drivetrafic1 : MonoBehaviour {
	public float speed;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		// Moves along local z at speed units per second, independent of frame rate.
		transform.Translate (0, 0, Time.deltaTime*speed);
	}
}
