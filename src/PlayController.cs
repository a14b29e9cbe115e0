/*
 * Runs a play session. startGame resets scores, speed, jump strength and followers, then after
 * StartWaitTime starts timed coroutines that ask Generator to spawn stars, fish, cats and enemies
 * and that raise moveSpeed. The static moveSpeed, jumpValue and isBonusMode are read by other
 * classes, so every mode change here alters how the world scrolls. Gigant mode and the bonus stage
 * halt these coroutines through stopGameLogic, change the speed, and restore both afterwards.
 * OnTumbleFinish writes the final scores to Score and ends the run.
 */
using UnityEngine;
using System.Collections;

public class PlayController : MonoBehaviour {

	// プレイ時ゲームオブジェクトリスト
	public GameObject Root;
	public GameObject Generator;
	public GameObject Result;
	public GameObject StartSprite;
	public GameObject PausePanel;
	public GameObject ScoreStarLabel;
	public GameObject ScoreDistanceLabel;
	public GameObject GigantButton;
	public GameObject RendaButton;
	public GameObject BackLayerStreet;
	public GameObject BackLayerSky;
	public UISpriteAnimation Mama;
	public GameObject BottomStage;
	public GameObject BonusStage;
	public GameObject BonusEndArrow;
	public UISprite[] Fish;


	// ランナースピード
	public static float moveSpeed = 0;

	//初期化・加速系パラメータ
	public float StartWaitTime;			//ゲームスタート待機時間
	public float InitMoveSpeed;			//最初の速度
	public float LimitMoveSpeed;		//最高速度
	/// <summary>
	/// Indexed by character level in startGame, so it needs an entry for each level that can be
	/// selected.
	/// </summary>
	public float[] InitJumpValue;			//ジャンプにかける値(lv0:階層なし)
	public float GigantMoveSpeed;		//ジャイガメ状態の走る速度
	public float LimitGigantTime;		//ジャイガメ時間
	/// <summary>
	/// Number of roofs AddRoof spawns in one bonus stage before it shows the return arrow.
	/// </summary>
	public int LimitAddRoofNum;


	/// <summary>
	/// Distance the player must cover for each distance point; see AddScoreDistance.
	/// </summary>
	public float AddScoreDistanceNum;	//スコア加算
	public float ExtensionGigantTime;	//ジャイガメ時間延長時間


	//ポイント生成間隔
	public float intervalStar;
	public float intervalFish;
	public float intervalCat;
	public float intervalEnemy;
	// 加速間隔
	public float intervalSpeed;
	// 屋根生成間隔
	public float intervalRoof;

	/// <summary>
	/// startGame resets entries 0 and 1 directly and enables followers from the start of the array
	/// according to the level.
	/// </summary>
	public Henchman[] henchmans;

	private int scoreDistance;		// 距離スコア
	private int scoreStar;			// 星スコア
	private float tmpDistance;		// 距離ポイント付与用

	private bool disable;		// 無効化フラグ

	// ジャンプにかける値
	public static float jumpValue;

	private float bonusTmpSpeed;	//ボーナス一時保存用

	/// <summary>
	/// Static so Henchmans can skip follower jumps during the bonus stage.
	/// </summary>
	public static	bool	isBonusMode;	//ボーナスムードフラグ
	private int		addRoofCnt;	//屋根カウント
	/// <summary>
	/// Seconds added to gigant mode by OnExtensionGigantTime; cleared when the gigant button is
	/// offered again.
	/// </summary>
	private float	extensionGigantTime;//ジャイガメ状態延長時間

	private bool	GigantButtonActiveFlag;	//ジャイガメボタン有効状態保存用
	/// <summary>
	/// Cleared by OnBonusEnd so a pending BonusArrow does not show the arrow after the bonus stage
	/// has ended.
	/// </summary>
	private bool	ArrowFlag;				//帰りの矢印フラグ

	/// <summary>
	///  プレイ開始
	/// </summary>
	private void GameStart()
	{
		GALevel ga = new GALevel ();
		ga.Level = "Play";
		GoogleAnalytics.instance.Add (ga);
		GoogleAnalytics.instance.Dispatch ();

		// BGM再生開始（ここで呼ばないとGavaとかGiga使ったときにBGMが流れないからここで。。。）
		gameObject.audio.Play();

		StartCoroutine(startGame());
	}

	/// <summary>
	/// Ons the pause.
	/// </summary>
	private void OnPause()
	{
		PausePanel.SetActiveRecursively(true);
		// A time scale of zero freezes every WaitForSeconds coroutine here and all movement scaled
		// by Time.deltaTime until OnResume.
		Time.timeScale = 0;
	}
	/// <summary>
	/// Ons the resume.
	/// </summary>
	private void OnResume()
	{
		PausePanel.SetActiveRecursively(false);
		Time.timeScale = 1;
	}

	private void OnTumbleFinish()
	{
		// BGMストップ
		gameObject.audio.Stop();
		
		// リザルト画面表示
		Score.distance	= scoreDistance;
		Score.star		= scoreStar;
		// The total is the plain sum, e.g. 120 distance and 30 stars give 150.
		Score.total		= scoreDistance + scoreStar;
		// 記録処理
		RankingPlugin.sendScore(Score.total);
		// メインキャラクター 動作停止
		moveSpeed = 0;
		// ゲーム動作停止
		stopGameLogic();
		// リザルト
		Root.SendMessage("OnGameOver");
	}
		
	/// <summary>
	/// 星アドコルーチン
	/// </summary>
	/// <returns>The star.</returns>
	private IEnumerator AddStar()
	{
		while(true) {
			// Each spawner waits its interval, then spawns only while GameMaster reports play, so
			// ticks in other states are lost rather than queued.
			yield return new WaitForSeconds(intervalStar);
			if(GameMaster.IsPlay()) {
				Generator.SendMessage("ItemStarGenerate");
			}
		}
	}


	/// <summary>
	/// IT魚アドコルーチン
	/// </summary>
	/// <returns>The fish.</returns>
	private IEnumerator AddFish()
	{
		while(true) {
			yield return new WaitForSeconds(intervalFish);
			if(GameMaster.IsPlay()) {
				Generator.SendMessage("ItemFishGenerate");
			}
		}
	}


	/// <summary>
	/// Cat ADD COROUTINE
	/// </summary>
	/// <returns>The cat.</returns>
	private IEnumerator AddCat()
	{
		while(true) {
			yield return new WaitForSeconds(intervalCat);
			if(GameMaster.IsPlay()) {
				Generator.SendMessage("ItemCatGenerate");
			}
		}
	}


	/// <summary>
	/// Ads the enemy.
	/// </summary>
	/// <returns>The enemy.</returns>
	private IEnumerator AddEnemy()
	{
		while(true) {
			yield return new WaitForSeconds(intervalEnemy);
			if(GameMaster.IsPlay()) {
				Generator.SendMessage("EnemyGenerate");
			}
		}
	}
	/// <summary>
	/// 加速コルーチン
	/// </summary>
	/// <returns>The up.</returns>
	private IEnumerator SpeedUp()
	{
		while(true) {
			yield return new WaitForSeconds(intervalSpeed);
			if(GameMaster.IsPlay()) {
				if(LimitMoveSpeed >= moveSpeed){
					// Each tick adds one fifteenth of the range between start and top speed; with
					// 5 and 20 that is 1 per tick. The check comes before the addition, so the
					// speed can pass the limit once; the next tick sets it back to the limit and
					// stops this coroutine by name.
					moveSpeed+=(LimitMoveSpeed-InitMoveSpeed)/15.0f; 
				}else{
					moveSpeed = LimitMoveSpeed;
					StopCoroutine("SpeedUp");
				}
			}
		}
	}
	
	/// <summary>
	/// 屋根生成コルーチン
	/// RoofGeneratorを呼びだす
	/// </summary>
	/// <returns>The roof.</returns>
	private IEnumerator AddRoof()
	{
		while(true)
		{
			yield return new WaitForSeconds(intervalRoof);
			if(GameMaster.IsPlay()) {
				if(addRoofCnt < LimitAddRoofNum){
					// RoofGenerate gets false here, while OnBonusStart passes true for its first
					// roof.
					Generator.SendMessage("RoofGenerate",false);
					addRoofCnt++;
					// With a limit of 3, the third roof sets the arrow flag and starts the
					// two-second arrow timer.
					if(addRoofCnt == LimitAddRoofNum){
						ArrowFlag = true;
						StartCoroutine(BonusArrow());
					}
				}else{
					StopCoroutine("AddRoof");
				}
			}
		}
	}
	/// <summary>
	/// ボーナスステージの矢印を一定時間後に表示するコルーチン
	/// </summary>
	/// <returns>The arrow.</returns>
	private IEnumerator BonusArrow()
	{
		yield return new WaitForSeconds(2.0f);
		// Checked after the wait because the bonus stage may already have ended.
		if(ArrowFlag){
			BonusEndArrow.SetActiveRecursively(true);
		}
	}
	/// <summary>
	/// スコアスター
	/// </summary>
	private void AddScoreStar()
	{
		scoreStar++;
		ScoreStarLabel.SendMessage("setNumber", scoreStar);
	}
	/// <summary>
	/// スコアの距離計算
	/// </summary>
	/// <param name="now">プレイヤーの移動距離.</param>
	private void AddScoreDistance(float now)
	{
		// Gives at most one point per call. With AddScoreDistanceNum 100 and tmpDistance 0, a call
		// with 100 adds a point and moves tmpDistance to 100, so the next point needs 200.
		if(GameMaster.IsPlay() && now >= (AddScoreDistanceNum + tmpDistance)){
			scoreDistance++;
			ScoreDistanceLabel.SendMessage("setNumber", scoreDistance);
			tmpDistance = now;
		}
	}

	/// <summary>
	/// 			OnExtensionGigantTime
	/// 			延長時間加算
	/// </summary>
	private void OnExtensionGigantTime()
	{
		// Extensions add up, and each also counts as a star.
		extensionGigantTime += ExtensionGigantTime;
		AddScoreStar();
	}
	private void GigantStandby()
	{
		GigantButton.SetActiveRecursively(true);
		extensionGigantTime = 0f;
	}

	/// <summary>
	/// The on gigant start.
	/// ジャイガメスタート
	/// </summary>
	/// <returns>The on gigant start.</returns>
	private IEnumerator OnGigantStart()
	{
		// ジャイガメボタン非表示
		GigantButton.SetActiveRecursively(false);
		// 連打ボタン表示
		RendaButton.SetActiveRecursively(true);
		// ジャイガメボイス
		Mama.namePrefix = "run_mama";

		BroadcastMessage("GigantStart");
		// 動作停止
		stopGameLogic();
		StartCoroutine("AddEnemy");
		// スピード加速
		float tmpSpeed = moveSpeed;
		// The speed before gigant mode is kept in a local and restored after both waits.
		moveSpeed = GigantMoveSpeed;
		// 走るよ
		// 最大移動時間制限
		yield return new WaitForSeconds(LimitGigantTime);
		// extensionGigantTime is read only after the first wait, so extensions gained during it
		// count, but ones gained during the extension wait do not. A 5 second limit plus two 1
		// second extensions gives 7 seconds.
		Debug.Log("Limit End");
		// ジャイガメ延長時間
		yield return new WaitForSeconds(extensionGigantTime);
		Debug.Log("extension End");
		moveSpeed = tmpSpeed;
		// 連打ボタン非表示
		RendaButton.SetActiveRecursively(false);
		// 投げられるグミをリセット
		FishDelete();
		// Stopped before startGameLogic starts it again, so only one enemy spawner runs
		// afterwards.
		StopCoroutine("AddEnemy");
		// ゲームロジック再会
		startGameLogic();
		// ジャイガメ終了
		BroadcastMessage("GigantEnd");
		// ジャイガメボイス
		Mama.namePrefix = "mama";
	}

	/// <summary>
	/// IT魚のジャイガメ使用可能表示
	/// </summary>
	/// <param name="count">Count.</param>
	private void FishCountUp(int count)
	{
		// count starts at 1, so a count of 1 marks Fish[0]. Player sends counts up to FishMax, so
		// the array needs at least FishMax sprites.
		Fish[count-1].spriteName = "uo_waku_1";
	}

	/// <summary>
	/// IT魚のジャイガメ使用可能表示のリセット
	/// </summary>
	private void FishDelete()
	{
		foreach(UISprite fsh in Fish){
			fsh.spriteName = "uo_waku_2";
		}
	}

	/// <summary>
	/// ボーナスステージ スタンバイ
	/// </summary>
	private void BonusStandby()
	{
		// Remembers the button state so OnBonusEnd shows it again only if it was visible.
		GigantButtonActiveFlag = GigantButton.active;
		GigantButton.SetActiveRecursively(false);
		addRoofCnt = 0;
	}
	/// <summary>
	/// ボーナスステージ スタート
	/// </summary>
	private void OnBonusStart()
	{
		// ゲームロジック停止
		stopGameLogic();
		//あにちゃのところ消す
		BottomStage.SetActiveRecursively(false);
		// Hides every street sprite; initStage turns them back on.
		for(int i=0;i<BackLayerStreet.transform.childCount;i++){
			Transform child = BackLayerStreet.transform.GetChild(i);
			UISprite[] sprites = child.GetComponentsInChildren<UISprite>();
			foreach(UISprite sprite in sprites){
				sprite.enabled = false;
			}
		}

		BroadcastMessage("BonusStart");
		Generator.SendMessage("RoofGenerate",true);
		// Started after stopGameLogic, which stops AddRoof as well.
		StartCoroutine("AddRoof");
		isBonusMode = true;
		bonusTmpSpeed = moveSpeed;
		// The bonus stage always runs at the starting speed.
		moveSpeed = InitMoveSpeed;
		this.Mama.gameObject.SetActive(false);
		
	}
	/// <summary>
	/// ボーナスステージ終了
	/// </summary>
	private void OnBonusEnd()
	{
		BottomStage.SetActiveRecursively(true);
		//ボーナスエンドアローを消す
		ArrowFlag = false;
		//ジャイガメボタンを元に戻す
		if(GigantButtonActiveFlag){
			GigantButton.SetActiveRecursively(true);
		}
		//ステージのスプライト戻す
		initStage();
		StopCoroutine("AddRoof");
		// ボーナス終了
		BroadcastMessage("BonusEnd");
		// ゲームロジック再会
		startGameLogic();
		isBonusMode = false;
		moveSpeed = bonusTmpSpeed;
		BonusEndArrow.SetActiveRecursively(false);
		this.Mama.gameObject.SetActive(true);
	}

	/// <summary>
	/// Starts the game logic.
	/// ゲーム起動
	/// </summary>
	private void startGameLogic(){
		StartCoroutine("AddStar");
		StartCoroutine("AddFish");
		StartCoroutine("AddCat");
		StartCoroutine("AddEnemy");
		StartCoroutine("SpeedUp");
	}

	/// <summary>
	/// ゲーム終了
	/// </summary>
	private void stopGameLogic(){
		StopCoroutine("AddStar");
		StopCoroutine("AddFish");
		StopCoroutine("AddCat");
		StopCoroutine("AddEnemy");
		StopCoroutine("SpeedUp");
		// AddRoof is stopped here but not started by startGameLogic; only OnBonusStart starts it.
		StopCoroutine("AddRoof");
	}


	/// <summary>
	/// スタートゲーム
	/// </summary>
	/// <returns>The game.</returns>
	private IEnumerator startGame()
	{
		initStage();
		Mama.namePrefix = "mama";
		PausePanel.SetActiveRecursively(false);
		GigantButton.SetActiveRecursively(false);
		RendaButton.SetActiveRecursively(false);

		isBonusMode = false;
		moveSpeed = InitMoveSpeed;
		// The index assumes the level is a valid index into InitJumpValue.
		jumpValue = InitJumpValue[GameMaster.getSelectCharaLv()];

		// スコア初期化
		Score.Init();

		scoreStar = 0;
		ScoreStarLabel.SendMessage("setNumber", scoreStar);
		// Distance counting starts from the street layer's position at the start of the run.
		tmpDistance = BackLayerStreet.transform.localPosition.x * -1;
		scoreDistance = 0;
		ScoreDistanceLabel.SendMessage("setNumber", scoreDistance);

		// 時間進める
		Time.timeScale = 1;


		// ヘンチマン
		henchmans[0].gameObject.SetActive(false);
		henchmans[1].gameObject.SetActive(false);
		// Both first followers are deactivated and reset to waiting before the level decides which
		// ones rejoin.
		henchmans[0].returnDefault();
		henchmans[1].returnDefault();

		// Level 1 enables no follower, level 2 enables henchmans[0], and level 3 enables
		// henchmans[0] and [1]. flag keeps Henchman.GameStart from resetting them, and
		// switchFollowing puts them beside the player at once.
		for (int i = 1; i < GameMaster.getSelectCharaLv(); i++) {
			Debug.Log("onTriggerEnterPlayer");
			henchmans [i-1].gameObject.SetActive (true);
			henchmans [i-1].flag = true;
			henchmans [i-1].switchFollowing ();
		}

		GameMaster.GamePlay();
		FishDelete();

		yield return new WaitForSeconds(StartWaitTime);
		StartSprite.SetActiveRecursively(false);

		startGameLogic();

		// Followers left waiting start moving in; the ones already following stay beside the player.
		foreach (Henchman henchman in henchmans) {
			if (henchman.gameObject.activeSelf && henchman.status == Henchman.HENCHMAN_STATUS.DEFAULT) henchman.HenchmanStart();
		}
	}

	/// <summary>
	/// ステージのスプライトを戻す
	/// </summary>
	private void initStage(){
		for(int i=0;i<BackLayerStreet.transform.childCount;i++){
			Transform child = BackLayerStreet.transform.GetChild(i);
			UISprite[] sprites = child.GetComponentsInChildren<UISprite>();
			foreach(UISprite sprite in sprites){
				sprite.enabled = true;
			}
		}
	}


}
