/*
 * Each frame casts a 20-unit ray down the object's local axis; its first hit on a collider named
 * Parking freezes the vehicle and shows the parking object.
 */
using UnityEngine;

public class Detection : MonoBehaviour {
public GameObject parking;
public GameObject parkingRef;
bool status=false;

RaycastHit hit;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	Vector3 down = transform.TransformDirection (Vector3.up);
	if (Physics.Raycast(transform.position, -down, out hit, 20))
		{
	
		if(hit.collider.name=="Parking" && status==false){
		rigidbody.isKinematic=true;
		// Keeps its own height; only x and z come from parkingRef.
		transform.position=new Vector3(parkingRef.transform.position.x,transform.position.y,parkingRef.transform.position.z);
		transform.rotation=parkingRef.transform.rotation;
		status=true;
		parking.SetActive(true);
			}
		  
		}
	}
}
