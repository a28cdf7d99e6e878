/*
 * Runs a truck's loading level: trigger entries, matched by collider name, start timed coroutines
 * that ease the truck into bays, animate cranes, drop wood onto its back part and end in a success
 * dialog, while Update eases toward whichever bay flag is set. Other triggers swap scenery and
 * send near and far messages to the camera. A hit on anything not tagged ground runs Failed once
 * per contact, pausing time and halving the score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Detection2 : MonoBehaviour {
private int life=150;
public GameObject liltruck;
RaycastHit hit;
public GameObject parking;
public GameObject parkingRef;
bool parked=false;
bool parked2=false;
bool parkedTwo1=false;
bool parkedTwo2=false;
public static bool gamesover=false;
Camera cam;
SmoothFollow smoothFollowScript;
public GameObject[] ayazLife;
public AudioClip completeSound;
public Transform pi;
public Transform water;
public Transform waterfall;
public Transform park;
public Transform park2;
public Transform parkTwo1;
public Transform parkTwo2;
int levels;
bool charbost;
public GameObject finalCrane;
public GameObject env;
public Transform _unrealisticTransformExcavator;
public GameObject _unrealisticParticle;
public GameObject _unrealisticControllers;
public GameObject _explosionParticle;
public static bool c2=false;
public GameObject front;
public GameObject hand;
public GameObject woodsb;
private float direction;
private float direction2;

public Transform target;
public Transform parkk;
public Transform parkk2;
GameObject wood;
public GameObject wood2;
public GameObject prefab_envr;
public GameObject endpoint;
GameObject envr;
	// Use this for initialization
	void Start () {

	// Statics keep their value across scene loads, so both are cleared here.
	finalscore=0;
	    gamesover=false;
	    parkedTwo1=false;
	wood=GameObject.FindWithTag("wood");
	      Rest();
	    charbost=false;
	    (GameObject.FindWithTag("pause")).SetActive(true);
	    levels=Application.loadedLevel;
	   
		cam=(GameObject.FindWithTag("MainCamera")).camera;
			isFailed=false;
		smoothFollowScript=GetComponent<SmoothFollow>();
	}
	
	void Rest(){
	env=GameObject.FindWithTag("Respawn");
	}
	
	// Update is called once per frame
	void Update () {
	// Keeps target facing the current bay marker; Delay later swaps parkk for parkk2, so it then
	// points at the second bay.
	target.LookAt(parkk);
	  if(parkedTwo1){
		  // Lerp by 0.8 times deltaTime closes about 1.3% of the remaining gap per frame at 60
		  // fps, so the truck slows as it nears the point.
		  transform.position=Vector3.Lerp(transform.position,parkTwo1.position,0.8f*Time.deltaTime);
		  }
	  if(parked){
	  rigidbody.isKinematic=true;
	  transform.position=Vector3.Lerp(transform.position,park.position,0.8f*Time.deltaTime);
	  }
	  if(parked2){
	   front.transform.rigidbody.isKinematic=true;
	    transform.position=Vector3.Lerp(transform.position,park2.position,0.8f*Time.deltaTime);

	  }
	  
	
	Vector3 down = transform.TransformDirection (Vector3.up);
	if (Physics.Raycast(transform.position, -down, out hit, 20))
		{
			
	}
	  
	}
	
	void OnTriggerEnter(Collider col){
	 if(col.collider.name=="Parking"){
		
	Vector3 directionToTarget=((GameObject.Find("Parking")).transform.position-transform.position).normalized;
	
	// Dot of the direction to the bay with the truck's right axis; parks only above 0.8, and the
	// crane sequence in Delay starts once.
	direction=Vector3.Dot(directionToTarget,transform.right.normalized);
	parkk.gameObject.SetActive(false);
	// A dot of 1 means the bay lies straight along the right axis; 0.8 allows roughly 37 degrees
	// off it.
	if (direction>0.8){
		   parked=true;
		   StartCoroutine("Delay",2f);
		  }
	  }
	  
	  if(col.collider.name=="endPoint2"){
	  
	  endpoint=col.collider.gameObject;
	
	 envr=(GameObject)Instantiate(prefab_envr,endpoint.transform.position,Quaternion.identity);
	  
	  }
	  
	  if(col.collider.name=="start"){
	  // Two seconds later delaySearch re-caches whatever then carries the Respawn tag, so the next
	  // start trigger destroys that object.
	  Destroy(env);
	  StartCoroutine("delaySearch");
	  }
	  
	  if(col.collider.name=="starttunal"){
	    cam.SendMessageUpwards("near");
	  }
	  
	  if(col.collider.name=="endtunal"){
	    cam.SendMessageUpwards("far");
	  }
	  
	  if(col.collider.name=="parking2"){
	  Debug.Log("final destination");
	  Vector3 directionToTarget=((GameObject.Find("parking2")).transform.position-transform.position).normalized;
	  direction2=Vector3.Dot(directionToTarget,transform.right.normalized);
	   parked2=true;
	   StartCoroutine("Delay2",0.1f);
	   StartCoroutine("anim");
	  
	  }
	}
	
	
	
	IEnumerator delaySearch(){
	yield return new WaitForSeconds(2f);
	
	Rest();
	}
	
	/// <summary>
	/// Runs on scaled time: crane animation after 3 s at 0.4 speed, wood swapped for woodsb 3.1 s
	/// later, success dialog and a full pause 3.1 s after that.
	/// </summary>
	IEnumerator anim(){
	yield return new WaitForSeconds(3f);
	finalCrane.GetComponent<Animation>()["Take 001"].speed=0.4f;
	finalCrane.animation.Play();
	yield return new WaitForSeconds(3.1f);
	wood.SetActive(false);
	woodsb.SetActive(true);
	  yield return new WaitForSeconds(3.1f);
	  cam.GetComponent<GameDialogs>().Dia_Success( );
	    GameObject.Find("gamecontrol").SetActive(false);
		Time.timeScale=0f;
	  
	 
	}
	IEnumerator Delay2(float t){
	
	yield return new WaitForSeconds(2.5f);
	
	}
	IEnumerator Delay3(float t){
	yield return new WaitForSeconds(2.5f);
    hand.animation.Play();
	parkedTwo1=false;
	yield return new WaitForSeconds(4.05f);
	// Gravity is enabled only if wood2 has a Rigidbody; reparenting under the backpart object
	// makes it move with the truck.
	if(wood2.GetComponent<Rigidbody>())
	wood2.GetComponent<Rigidbody>().useGravity=true;
	wood2.transform.parent=(GameObject.FindWithTag("backpart")).transform;
	yield return new WaitForSeconds(2f);
	parkedTwo1=false;
	yield return new WaitForSeconds(2f);
	if(Application.loadedLevel>=8){
	rigidbody.isKinematic=false;
	}
	
	}
	/// <summary>
	/// First load: after 2.5 s the hand animates and easing stops, 4.05 s later the wood drops onto
	/// the back part; on levels 8 and up Delay3 runs a second load and restores physics instead of
	/// this routine.
	/// </summary>
	IEnumerator Delay(float t){
		yield return new WaitForSeconds(2.5f);
         hand.animation.Play();
		 parked=false;
		 yield return new WaitForSeconds(4.05f);
		 if(wood.GetComponent<Rigidbody>())
		 wood.GetComponent<Rigidbody>().useGravity=true;
		 wood.transform.parent=(GameObject.FindWithTag("backpart")).transform;
		if(Application.loadedLevel>=8){
		 yield return new WaitForSeconds(2f);
	     parkedTwo1=true;
	     StartCoroutine("Delay3",2f);
		 wood2.SetActive(true);
		}
		
		yield return new WaitForSeconds(2f);
		if(Application.loadedLevel<8){
		 rigidbody.isKinematic=false;
		}
		parked=false;
		// Shows the next bay marker and makes Update's LookAt aim at it.
		parkk2.gameObject.SetActive(true);
		parkk=parkk2;
		
				
	}
	public int lifeCount;
	void OnCollisionEnter(Collision col){
            if(col.collider.tag=="ground"){}
			
			else{
			// Failed sets isCollided as it starts, so further hits start no second failure until
			// the contact is left.
			if(!isCollided)
			StartCoroutine("Failed");
			}
			
			

		
		}
		
	  IEnumerator Failed(){
	            isCollided=true;
	            // Level 6 freezes the truck and shows a particle before the failure plays out.
	            if(Application.loadedLevel==6){
	             gameObject.GetComponent<Rigidbody>().isKinematic=true;
				 _unrealisticParticle.SetActive(true);
				}
				
				 yield return new WaitForSeconds(2f);
				 transform.audio.Play();
		        Time.timeScale=0f;
				liltruck.rigidbody.isKinematic=true;
				cam.SendMessageUpwards("myval");
				// When time has run out the failed dialog is skipped here.
				if(TimeController.isTimeOver){}else{
				cam.GetComponent<GameDialogs>().Dia_Failed();
				}
				
				gamesover=true;
				Time.timeScale=0f;
				Debug.Log("Bhai g dobara start karo");
				// Integer halving truncates, e.g. a score of 25 gives 12.
				finalscore=VehicleControl.myscore/2;
				tmYourScore.text=finalscore.ToString();
			
			   
				
				
				audio.PlayOneShot(failSound);
				if(isFailed==false)
				isFailed=true;
				
	     
	     }
		bool isCollided;
		void OnCollisionExit(Collision col){
		if(col.collider.tag=="ground"){
		
		}else{
			// Leaving any non-ground contact clears the guard, so a later hit can start Failed
			// again.
			isCollided=false;
		}
		}
		
	public AudioClip failSound;
	bool isFailed=false;
	public TextMesh tmYourScore;
	public static int finalscore=0;

}
