/*
 * Opens an Android Java app-recommendation screen by calling its static show method with Unity's
 * current activity, through the JNI bridge.
 */
using UnityEngine;

public static class RecommendedAppsPlugin
{
	const string gamefeat_iPhone_id = "YOUR_GAMEFEAT_IPHONE_ID";

	public static void show()
	{
		AndroidJavaClass plugin = new AndroidJavaClass("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController");
		AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
		plugin.CallStatic("show", activity);
	}

}
