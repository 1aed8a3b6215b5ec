/*
 * Reads the Android display density once through JNI in Start. Each frame it then sets the
 * UIStretch's relative width to 320 × density / screen width, keeping its height.
 */
using UnityEngine;

public class SquareSize : MonoBehaviour {
	private float Density;

	void Start () {
		AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject displayMetrics = new AndroidJavaObject ("android.util.DisplayMetrics");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject windowManager = currentActivity.Call<AndroidJavaObject>("getWindowManager");
		AndroidJavaObject display = windowManager.Call<AndroidJavaObject> ("getDefaultDisplay");
		display.Call ("getMetrics", displayMetrics);
		Density = displayMetrics.Get<float> ("density");
		display.Dispose ();
		windowManager.Dispose ();
		currentActivity.Dispose ();
		displayMetrics.Dispose ();
		UnityPlayer.Dispose ();

	}
	float getPercent(){
		// Density 2 on a 1280-pixel-wide screen gives 640 / 1280 = 0.5.
		return (320 * Density) / Screen.width;
	}
	void Update () {
		UIStretch stretch = gameObject.GetComponent<UIStretch> ();
		stretch.relativeSize = new Vector2 (getPercent(),stretch.relativeSize.y);
	}

	
}
