using UnityEngine;

/// <summary>
/// Scales a length given for an 800x480 screen to the current screen, by width or by height.
/// </summary>
public static class Utils {
	public static float getX (float x) {
		return x * Screen.width / 800f;
	}

	public static float getY (float y) {
		return y * Screen.height / 480f;
	}
}
