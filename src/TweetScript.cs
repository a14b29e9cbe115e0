using UnityEngine;

/// <summary>
/// Tweetスクリプト
/// </summary>
public class TweetScript : MonoBehaviour {
	/// <summary>
	/// ツイートします
	/// </summary>
	public static void Tweet()
	{
		// strings for URL
        string url = "https://twitter.com/intent/tweet?&text={0}";
                
		// Escape strings
        string escapedUrl = string.Format(url,WWW.EscapeURL("ニャンキュー!!仲間と一緒に地獄の特訓！出来るだけ長く走ろう♪ http://app.example/download #ニャンキュー #ハイキュー"));             
		// Only the message is escaped, so its spaces, '#' and '&' cannot break the intent query
		// string.
		Application.OpenURL( escapedUrl );
   
	}
}
