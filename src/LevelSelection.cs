/*
 * Level menu that unlocks level buttons up to the saved LevelOpen count. Each frame it casts a ray
 * from the mouse, and a click picks a mode, which loads a fixed scene index from 3 to 6, or the
 * back button, which loads the previous scene index. Awake runs before Start, so levelOpen is set
 * before the first Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelSelection : MonoBehaviour {
	public bool check;
	public GameObject backBtn;
	public GameObject loading;
	public GameObject oneway;
	public GameObject twoway;
	public GameObject timetrial;
	public GameObject free;
	public GameObject secpart1;
	public GameObject secpart2;
	public GameObject lev;
	RaycastHit hit;

	public GameObject[] levels;
	public int levelOpen;

	public AudioClip bsound;
	AndroidJavaClass exitClass;
	AndroidJavaObject exitClassObject;

	IEnumerable del()
	{		
		yield return new WaitForSeconds(1.0f);
		lev.SetActive (false);
	}
	// Use this for initialization

	void Awake () {
		 MoPubAds.loadAd (MoPubAds._interstitialOnSelectionId);
		Debug.Log (PlayerPrefs.GetInt ("LevelOpen"));
		// Clamps the saved value: 0 becomes 1, so at least one level is open, and 11 becomes 10.
		if(PlayerPrefs.GetInt ("LevelOpen") == 0){
			PlayerPrefs.SetInt ("LevelOpen",1);
		}
		
		
		if(PlayerPrefs.GetInt ("LevelOpen") == 11){
			PlayerPrefs.SetInt ("LevelOpen",10);
		}

		levelOpen = PlayerPrefs.GetInt("LevelOpen");
	}


	void Start () {
		
			MoPubAds.showAd (MoPubAds._interstitialOnSelectionId);
		
	

		if(Application.platform==RuntimePlatform.Android){
			
			exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
			exitClassObject = exitClass.CallStatic<AndroidJavaObject> ("instance");
			
			exitClassObject.Call("CreateExitDialog");		
		}
		
	}

	// Update is called once per frame
	void Update () {

		if(Input.GetKeyUp(KeyCode.Escape) && Application.platform==RuntimePlatform.Android )
		{
			// On Android the Escape key acts as back and loads the scene index one below the
			// current one.
			Application.LoadLevel(Application.loadedLevel-1);
		}
	
		// Enables the collider and hides the lock sprite for the first levelOpen entries. The
		// levels array needs at least levelOpen elements.
		for (int i=0; i<levelOpen; i++ ){
			levels[i].GetComponent<BoxCollider>().enabled=true;
			levels[i].GetComponent<SpriteRenderer>().enabled = false;
			}


		
		// The ray is cast every frame, but the hit is acted on only in the frame the button goes
		// down.
		check =  Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit);
		if (check && Input.GetMouseButtonDown(0)){
			audio.PlayOneShot (bsound);

			if(hit.collider.gameObject == backBtn){
				Application.LoadLevel(Application.loadedLevel-1);
			}
			if(hit.collider.gameObject == oneway ){

				loading.SetActive(true);
				Application.LoadLevel(3);
			}
			if(hit.collider.gameObject == twoway ){
				loading.SetActive(true);
				Application.LoadLevel(4);
			}
			if(hit.collider.gameObject == timetrial ){
				loading.SetActive(true);
				Application.LoadLevel(5);
			}
			if(hit.collider.gameObject == free ){
				loading.SetActive(true);
				Application.LoadLevel(6);
			}

		}
	}
}
