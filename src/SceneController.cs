/*
 * Switches the game between its top, play and result screens by activating the Top, Play or Result
 * object. It shows the ad icon everywhere except during play. Other objects drive it through
 * SendMessage, using OnGameStart, CharaChangeAndStart, OnGameOver, startTop and the ranking,
 * recommendation and tweet handlers. status is set only when play starts.
 */
using UnityEngine;


public class SceneController : MonoBehaviour {
	public enum SCENE_STATUS{
		TOP = 0,
		PLAY,
		RESULT,
	}

	public SCENE_STATUS status;
	public GameObject 	HowToLayer;
	public GameObject 	Play;
	public GameObject 	Result;
	
	public GameObject 	Top;
	
	public GameObject	AskToReview;
	
	public Player	player;
	
	public void	Awake()
	{
	}
	
	// Use this for initialization
	void Start () {
		Debug.Log("SceneController.Start");
		AskToReview.SendMessage("ShowDialog");
		startTop();
	}
	
	public void Update () {
		// On an Android device, holding Home or Escape calls the ad controller's exit handling;
		// GetKey is true on every frame the key is held.
		if(Application.isEditor) return;
		if ( Application.platform == RuntimePlatform.Android ) {
			if ( Input.GetKey( KeyCode.Home ) || Input.GetKey( KeyCode.Escape ) ) {
				AidController.instance.OnExit();
			}
		}
	}
	
	void	OnGameStart()
	{
		// Turning Play off and then on again makes its components receive OnDisable and OnEnable,
		// even when Play was already active.
		Play.SetActiveRecursively (false);
		NendAdIcon.Instance.Hide();
		status = SCENE_STATUS.PLAY;
		
		Result.SetActiveRecursively (false);
		Top.SetActiveRecursively (false);
		Play.SetActiveRecursively (true);
				
		// GameStart reaches this object and all of its descendants.
		BroadcastMessage ("GameStart");
	}

	/// <summary>
	/// Sent by EditScript.StartButton: plays as the chosen character at its saved level.
	/// </summary>
	void CharaChangeAndStart(string number)
	{
		player.baseName = "chara" + number;
		player.fixedName = "chara" + number;
		player.CharaSetting();
		
		// int.Parse throws if the number is not numeric.
		GameMaster.setSelectChara(int.Parse(number));
		GameMaster.setSelectCharaLv(DataManager.GetInstance().getCharaLevel(number));
		
		OnGameStart();
	}

	void OnGameOver()
	{
		Debug.Log("SceneController.OnGameOver");
		
		NendAdIcon.Instance.Show();
		
		// Play is left active, so the result screen appears alongside it.
		Top.SetActiveRecursively (false);
		Result.SetActiveRecursively (true);
	}
	
	void OnRecommended()
	{
		Debug.Log("SceneController.OnRecommended");
		RecommendedAppsPlugin.show();
	}
	
	void OnRanking()
	{
		Debug.Log("SceneController.OnRanking");
		RankingPlugin.show();
	}
	
	void OnTweet()
	{
		Debug.Log("SceneController.OnTweet");
		TweetScript.Tweet();
	}
	
	void startTop()
	{
		Debug.Log("SceneController.startTop");
		
		NendAdIcon.Instance.Show();
		
		Play.SetActiveRecursively (false);
		Result.SetActiveRecursively (false);
		Top.SetActiveRecursively (true);
		
		Top.SendMessage("ShowTop");
	}
	
}
