/*
 * Moves toward Target at 1 unit per second and stops on it without overshooting.
 */
using UnityEngine;

public class enem : MonoBehaviour {
	public Transform Target;
	// Use this for initialization
	void Start () {
	
	}
	void Update(){
		transform.position = Vector3.MoveTowards(transform.position, Target.position,1f*Time.deltaTime);
	}
}
