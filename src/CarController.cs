using UnityEngine;

/// <summary>
/// Drive controls of an excavator or the dumper. Rotation steers it with steer = wheel angle /
/// divider, so ±270 degrees of wheel give ±30.
/// </summary>
public class CarController : MonoBehaviour {
	public float steer;
	public float divider = 9;

	// Steers back to straight.
	public void Default () {
		steer = 0;
	}

	// Sent by VehicleController.ApplyBreaks: true stops the vehicle as its body turns kinematic,
	// false releases it.
	void ApplyBreaks (bool b) {
		rigidbody.isKinematic = b;
	}
}
