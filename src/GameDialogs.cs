/*
 * Shows the end-of-round and pause overlays and handles their buttons. Each end dialog (success,
 * failed, game over, time's up) requests an interstitial and sets TimeController.isGamePaused. It
 * then turns on its own panel and the shared background, and hides the drive pads and the pause
 * button. The button handlers load scenes. Before that, they clear the static flags on Detection2
 * and TimeController and turn the player's VehicleControl back on, because static fields keep
 * their values across scene loads.
 */
using UnityEngine;

public class GameDialogs : MonoBehaviour 
{

	public GameObject success;
	public GameObject failed;
	public GameObject timesup;
	public GameObject gameover;
	public GameObject paused;
	public GameObject allBG;
	
	public GameObject gearpad;
	public GameObject breakpad;
	public GameObject racepad;
	public GameObject siren;
	public GameObject pausebtn;
	public GameObject Speedbg;
	public GameObject distancebg;
	public TextMesh timesuccess;
	public TextMesh timefail;
	/// <summary>
	/// Static, so the value survives scene reloads. Btn_Restart flips it on every restart.
	/// </summary>
	public static bool ads=false;
	
	public GameObject btn_Paused; 

	public GameObject loading;


	int[] timeToCompleteLevels = { 
		0, 0, 0, 10, 160, 140, 120, 100, 120, 130, 145, 150,165 
	};

	// Use this for initialization
	void Start () 
	{
		
			MoPubAds.hideBanner ();
		Detection2.gamesover = false;
			// Time.timeScale is global and is not reset by loading a scene. A scene entered from
			// the pause menu would otherwise stay frozen at the 0 that the pause handler sets.
			Time.timeScale = 1;
		
		// Replaces any value assigned in the inspector. ShowAdd depends on this lookup finding the
		// object.
		btn_Paused = GameObject.Find("excavatorcontrollers/pause");

	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	public void ShowAdd()
	{

			btn_Paused.SetActive (false);
		
	}

	public void Dia_Success()
	{
		
			MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
			TimeController.isGamePaused = true;
			if (Application.platform == RuntimePlatform.Android) {
				Debug.Log("*** Chartboost Interstitial() Called  ");
			}
			success.SetActive (true);
			allBG.SetActive (true);
			DisableVehControls (false);

			ShowAdd ();
		
		// Saved progress is only ever raised, never lowered. For example, finishing scene index 5
		// sets LevelOpen to at least 4 and Cash to at least (5-2)*1000 = 3000.
		int levelCheck = PlayerPrefs.GetInt ("LevelOpen");
		if (levelCheck < (Application.loadedLevel-1)) {
			PlayerPrefs.SetInt ("LevelOpen" , Application.loadedLevel-1);
				
		}
		int cashChek = PlayerPrefs.GetInt ("Cash");
		int cashVal = (Application.loadedLevel - 2) * 1000;
		if (cashChek < cashVal ) {
			PlayerPrefs.SetInt ("Cash", cashVal);
		}
		
	}
	
	public void Dia_Failed()
	{

		
			MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
			TimeController.isGamePaused = true;
			failed.SetActive (true);
			allBG.SetActive (true);
			DisableVehControls (false);
		ShowAdd ();
			
		
		
	}
	
	/// <summary>
	/// Passing true shows the pause panel and background and hides the pads. Passing false reverses
	/// all three.
	/// </summary>
	public void Dia_Paused(bool a)
	{
		paused.SetActive(a);
		allBG.SetActive (a);
		DisableVehControls (!a);
	}
	
	public void Dia_GameOver()
	{

			MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
			TimeController.isGamePaused = true;
			gameover.SetActive (true);
			allBG.SetActive (true);
			DisableVehControls (false);
		ShowAdd ();
			
				
		
	}
	
	public void Dia_TimesUp()
	{

			MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
			TimeController.isGamePaused = true;
			timesup.SetActive (true);
			allBG.SetActive (true);
			DisableVehControls (false);

		ShowAdd ();
		
	
		
	}
	
	/// <summary>
	/// Passing true shows the gear, brake and race pads, and false hides them.
	/// </summary>
	public void DisableVehControls(bool a)
	{
		gearpad.SetActive (a);
		breakpad.SetActive (a);
		racepad.SetActive (a);
	}
	
	public void Btn_Main()
	{
		
		GameObject.FindWithTag ("MainCamera").SendMessageUpwards ("myval2");
		GameObject.FindWithTag ("MainCamera").GetComponent<VehicleCamera> ().enabled = false;
		Detection2.gamesover = false;
		Application.LoadLevel(0);
		TimeController.isTimeOver = false;
		TimeController.isGamePaused = false;
		GameObject.FindWithTag ("Player").GetComponent<VehicleControl>().active = true;
	}
	
	public void Btn_Restart()
	{

			MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
			GameObject.FindWithTag ("MainCamera").SendMessageUpwards ("myval2");
		// Toggles the static flag, so it alternates true and false on successive restarts.
		if(!ads ){
			ads = true;
		}else if(ads){
			ads = false;
		}
			Application.LoadLevel (Application.loadedLevel);
			loading.SetActive (true);
			Detection2.gamesover = false;
			TimeController.isGamePaused = false;
			TimeController.isTimeOver = false;
			GameObject.FindWithTag ("Player").GetComponent<VehicleControl> ().active = true;
	}
	
	public void Btn_Next()
	{
		
		Application.LoadLevel(Application.loadedLevel+1);
		Detection2.gamesover = false;
		TimeController.isGamePaused = false;
		TimeController.isTimeOver = false;
		GameObject.FindWithTag ("Player").GetComponent<VehicleControl>().active = true;
	}
	
	/// <summary>
	/// Undoes the pause click in TimeController. It shows the pause sprite and the speed and
	/// distance boxes again, and restores timeScale from 0 to 1.
	/// </summary>
	public void Btn_Resume()
	{
		pausebtn.GetComponent<SpriteRenderer> ().enabled = true;
		MoPubAds.hideBanner ();
		Speedbg.SetActive (true);
		distancebg.SetActive (true);
		Dia_Paused(false);
		Detection2.gamesover = false;
		GameObject.FindWithTag ("Player").GetComponent<VehicleControl>().active = true;
		Time.timeScale = 1;
		TimeController.isGamePaused = false;
		TimeController.isTimeOver = false;
		
	}
	

}
