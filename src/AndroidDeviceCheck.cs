using UnityEngine;

public class AndroidDeviceCheck {

	/// <summary>
	/// "TAB" for a screen of 7 inches or more across, else "PHONE".
	/// </summary>
	public static string androidDevType () {
		float w = Screen.width / Screen.dpi;
		float h = Screen.height / Screen.dpi;
		return (Mathf.Sqrt (w * w + h * h) >= 7f) ? "TAB" : "PHONE";
	}
}
