/*
 * Calls an Android Java scoreboard plugin through Unity's JNI bridge, passing Unity's current
 * activity and a fixed game-mode string. show opens the board and sendScore submits a score; both
 * need the Android runtime.
 */
using UnityEngine;

public static class RankingPlugin
{
	const string androidGameMode = "com.pelnoro.dush";
	const string iPhoneGameMode  = "com.pelnoro.dush";
	public static void show()
	{
		AndroidJavaClass plugin = new AndroidJavaClass("com.gogame.gamefeatscoreboardplugin.ScoreBoardAppPlugin");
		AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
		plugin.CallStatic("showScoreBoard", activity, androidGameMode);
	}
	
	public static void sendScore(float score)
	{
		AndroidJavaClass plugin = new AndroidJavaClass("com.gogame.gamefeatscoreboardplugin.ScoreBoardAppPlugin");
		AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
		// The score goes out as its default ToString text; for example, 1234f becomes "1234".
		plugin.CallStatic("sendScore", activity, androidGameMode, score.ToString());
	}
}
