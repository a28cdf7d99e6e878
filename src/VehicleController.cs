/*
 * Keeps only the excavator whose index is saved under "choice" active, and can hand control over
 * to the dumper.
 */
using UnityEngine;

public class VehicleController : MonoBehaviour {

	public GameObject excavator1;
	public GameObject excavator2;
	public GameObject dumper;
	public GameObject[] exc;
	// Use this for initialization
	void Start () {
		
		ActiveExc ();
		GetComponent<AudioListener> ().enabled = true;
			
	
	}
	/// <summary>
	/// Deactivates every entry except the saved index. If the index is out of range, all entries
	/// are deactivated.
	/// </summary>
	public void ActiveExc(){
		for (int i=0; i< exc.Length; i++) {
			if(i != PlayerPrefs.GetInt("choice")){
				exc[i].SetActive(false);
			}else{
			}
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	/*change vehicle*/
	public void ChangeCar(){
		// Disables the driving scripts on the other entries, then makes the dumper non-kinematic
		// and drivable.
		for (int i=0; i< exc.Length; i++) {
			if(i != PlayerPrefs.GetInt("choice")){
				exc[i].GetComponent<CarController>().enabled = false;
				exc[i].GetComponent<Rotation>().enabled = false;
			}
			
		}
			
		dumper.rigidbody.isKinematic=false;
		dumper.GetComponent<CarController>().enabled=true;
		dumper.GetComponent<CarController>().Default();
		dumper.GetComponent<Rotation>().enabled=true;
	}
	
	
	
	/*applying breaks*/
	public void ApplyBreaks(bool b)
	{
		// SendMessage requires a receiver by default, so both objects need an ApplyBreaks method.
		excavator1.SendMessage("ApplyBreaks", b);
		dumper.SendMessage("ApplyBreaks", b);
	}
	
	
	
}
