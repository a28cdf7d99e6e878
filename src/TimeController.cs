/*
 * Runs the level countdown, the pause button and the arrows that slide the truck. Each frame it
 * moves the truck while an arrow is held and casts a ray from cam to detect clicks. It counts the
 * timer down unless the static isGamePaused is set. In scene index 5 it shows the time's-up dialog
 * once when the timer passes zero. The statics isTimeOver and isGamePaused are shared with
 * GameDialogs and Rotation.
 */
using UnityEngine;
using System.Collections;

public class TimeController : MonoBehaviour {
	
	public GameObject excavator1;
	public GameObject dumper;
	public GameObject Speedbg;
	public GameObject distancebg;
	public TextMesh timeTM;
	public float timeToCompleteLevel;
	public static bool isTimeOver;
	public static bool isGamePaused;
	public GameObject buttonPaused;
	public GameObject arrowleft;
	public GameObject arrowright;
	public Camera cam;
	RaycastHit hit;
	Ray ray;
	bool checkIt;
	bool slideLeft=false;
	bool slideRight=false;
	
	public GameObject truck;

	AndroidJavaClass exitClass;
	AndroidJavaObject exitClassObject;
	
	
	int[] timeToCompleteLevels = { 180 , 0 , 0 ,
		180, 160, 140, 180, 180, 180, 180, 160, 140,120,
		160,150,140,130,120,120,120,120,120,120,

	};
	// Use this for initialization
	void Start () {
		// Overrides any inspector value, so every level starts at 100 seconds.
		timeToCompleteLevel = 100;
		checkIt = false;
		isTimeOver = false;
		isGamePaused = false;
		
		if(Application.platform==RuntimePlatform.Android){
			
			exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
			exitClassObject = exitClass.CallStatic<AndroidJavaObject> ("instance");
			
			exitClassObject.Call("CreateExitDialog");
			
			
		}
	}
	
	// Update is called once per frame
	void Update () {

		// slideLeft and slideRight stay set from the arrow press until mouse up. The truck moves 1
		// unit per second along the camera's x, limited to 2.8 to 9.2, checked before each step.
		if(slideLeft==true ){
			if(truck.transform.position.x >= 2.8f)
			truck.transform.Translate(-Time.deltaTime,0,0, Camera.main.transform);
		}
		
		if(slideRight==true ){
			if(truck.transform.position.x <= 9.2f)
				truck.transform.Translate(Time.deltaTime,0,0, Camera.main.transform);
		}


		// The ray uses the assigned cam, not Camera.main.
		ray = cam.ScreenPointToRay(Input.mousePosition);
		if( Input.GetMouseButtonDown(0) && Physics.Raycast(ray,out hit))
		{
			if(hit.collider.gameObject == buttonPaused){
				Speedbg.SetActive (false);
				distancebg.SetActive (false);
				hit.collider.gameObject.GetComponent<SpriteRenderer>().enabled = false;
				GetComponent<GameDialogs>().Dia_Paused(true);
				isGamePaused = true;
				GameObject.FindWithTag ("Player").GetComponent<VehicleControl>().active = false;
				MoPubAds.showBanner ();
				// Freezes physics and deltaTime until Btn_Resume restores timeScale to 1.
				Time.timeScale = 0;			
			}
			
			if(hit.collider.gameObject == arrowleft ){
				slideLeft =true;
			}
			if(hit.collider.gameObject == arrowright ){
				slideRight =true;
			}
		}
		
		if(Input.GetMouseButtonUp(0)){
			slideLeft = false;
			slideRight = false;
		}
		
		// Stops once the value drops just below zero, so it settles at a small negative number.
		if(timeToCompleteLevel>=0 && isGamePaused == false){
			timeToCompleteLevel-=Time.deltaTime;
		}
		// Only scene index 5 ends on timeout. Starting from 100, it reaches about -0.02 after
		// 100.02 seconds, shows the dialog, and isTimeOver blocks a repeat.
		if (Application.loadedLevel == 5)
		 {
			if(timeToCompleteLevel < 0 && isTimeOver == false){
				if (Detection2.gamesover == false){
					MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
					GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs>().Dia_TimesUp();
					isTimeOver = true;
				}
			}
		}

		// The int cast truncates toward zero, so -0.02 displays as "0 Sec".
		timeTM.text = ((int) timeToCompleteLevel).ToString() + " Sec";

	}
	
	IEnumerator Delay(float t)
	{
		yield return new WaitForSeconds(t);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs>().Dia_TimesUp();
	}
}
