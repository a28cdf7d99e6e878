/*
 * Static helpers that report whether the ray under the mouse pointer first hits a given object.
 */
using UnityEngine;

public class Mybutton : MonoBehaviour {
	
	RaycastHit hit;
	Ray ray;

	public static Mybutton mybutton;

	// Use this for initialization
	void Start () {
		// HitChecker reads this static field, so it works only after Start has run.
		mybutton = new Mybutton ();
	}

	public static bool HitChecker (GameObject button){
		return mybutton.Basichit (button);
	}

	public static bool HitChecker (GameObject button, Camera hcamera){
		return mybutton.Basichit (button,hcamera);
	}

	/// <summary>
	/// Returns true only when the nearest collider hit belongs to button. It returns false on a
	/// miss or when another object is hit.
	/// </summary>
	public bool Basichit(GameObject button)
	{
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray, out hit))
		{
			if(hit.collider.gameObject == button)
			{
				return true;
			}
			return false;
		}
		
		
		return false;
	}
	
	public bool Basichit(GameObject button, Camera camera)
	{
		ray = camera.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray, out hit))
		{
			if(hit.collider.gameObject == button)
			{
				return true;
			}
			return false;
		}
		
		
		return false;
	}
}
