/*
 * Moves a traffic object forward along its local z axis and keeps its world x between 3 and 7.
 */
using UnityEngine;

public class drivetrafic2 : MonoBehaviour {
	public float speed;
	float distance;
	public GameObject truck;
	bool trafic;
	// Use this for initialization
	void Start () {
		truck = GameObject.FindWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (0, 0, Time.deltaTime*speed);

		// The clamp runs before the drift below, so the 0.1 shift can carry x past 7 until the
		// next frame clamps it again.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, 3f, 7f) , transform.position.y, transform.position.z);
		distance = Vector3.Distance (truck.transform.position, transform.position);
		Debug.Log ("distance" + distance);
		if(trafic == true){
			transform.Translate( 0.1f, 0, 0);
		}
		// Once the player is 20 to 31 units away, trafic stays true and the drift continues on
		// every later frame.
		if(distance >= 20 && distance < 31)
		{
			trafic = true;
		}
	}
}
