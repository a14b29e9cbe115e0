/*
 * Drives the main character. Taps that miss UI colliders make it jump, up to charaLv times before
 * landing, and each jump is relayed to the followers. Trigger contacts are sorted by tag into star
 * and fish pickups, enemy hits, cat throws into the bonus stage, and the bonus stage exit, each
 * reported to PlayController by message. An enemy hit costs one follower and starts blinking
 * invincibility; with no followers it ends the game through a tumble animation whose end asks Play
 * for the result screen.
 */
using UnityEngine;
using System.Collections;

public class Player : Character {

	private int BlinkCount;

	public GameObject Play;
	public GameObject Henchmans;
	public GameObject GigantPanel;
	public GameObject GigantButton;
	public GameObject DamageEffect;

	#region PlayController Values

	private UISprite playerSprite;
	private PlayController playController;

	#endregion
	
	#region effect and invincible

	/// <summary>
	/// The blink interval.
	/// </summary>
	public float BlinkInterval;
	public int DamageBlinkCount;
	public int GigantEndBlinkCount;

	#endregion

	#region BONUS TRIGGER PARAMETERS

	public int FishMax;

	#endregion

	public bool gigantFlg;
	public bool invincibleFlg;


	private Ray ray;
	private RaycastHit hit;

	private int fishCount;

	public Vector3 adjustPosi;

	public GameObject PlasterEffect; 


	private int charaLv;

	[SerializeField]
	private AudioClip[] audioClip;

	public void Awake()
	{
		playController = Play.GetComponent<PlayController>();
		gigantFlg = false;
		playerSprite = gameObject.GetComponent<UISprite>();
	}

	public void OnEnable(){

		if (!sprite.enabled) {
			Debug.Log ("enabled : " + true);
			sprite.enabled = true;
		}

		// The level is read each time the object is enabled and caps how many jumps can chain
		// before landing.
		charaLv = GameMaster.getSelectCharaLv();
		Debug.Log ("CHARACTER LEVEL : " + charaLv);

	}

	private void Update()
	{
		if (GameMaster.IsPlay() && (Input.GetMouseButtonDown(0))) {
			ray = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);
			
			// Taps whose ray hits a UI-tagged collider within 110 units are left to that UI and do
			// not jump.
			if(Physics.Raycast(ray, out hit, 110))
			{ 
				if (hit.transform.tag.Equals("UI")|| gigantFlg) {
					return;
				}
			}
			// With level 2, two taps chain two jumps, and a third tap in the air does nothing
			// until land resets jumpCount.
			if (jumpCount < charaLv ) {
				gameObject.audio.PlayOneShot (audioClip [4]);
				jump();
				Henchmans.SendMessage ("BroadcastJump");
				}
		}
	}


	/// <summary>
	/// はじめから
	/// </summary>
	private void GameStart()
	{
		init();
		land();
	}
 

	private void init()
	{
		invincibleFlg = false;
		GigantPanel.SetActiveRecursively(false);
		DamageEffect.SetActiveRecursively(false);
		PlasterEffect.SetActive (false);
		playerSprite.enabled = true;

		gigantFlg = false;

		fishCount = 0;
	}

	public void OnCollisionEnter(Collision collision) {

		// Any solid contact counts as landing; Character.land ignores it once the game is over.
		land();
	}
	private void OnTriggerEnter(Collider collider)
	{
		onCollision(collider.gameObject);
	}

	private void onCollision(GameObject collider)
	{
		if (GameMaster.IsGameOver()) {
			return;
		}

		if (collider.tag.Equals("ItemStar")) {
			UISprite star = (UISprite)collider.GetComponent("UISprite");
			star.spriteName = "effect7";
			// The pickup shows an effect frame and is destroyed 0.35 seconds later.
			Destroy(collider, 0.35f);
			playController.SendMessage("AddScoreStar");
			gameObject.audio.PlayOneShot (audioClip[5]);
		} 
		else if (collider.tag.Equals("ItemFish")) {
			UISprite fish = (UISprite)collider.GetComponent("UISprite");
			fish.spriteName = "effect6";
			Destroy(collider, 0.35f);
			fishCount++;
			// fishCount keeps rising past FishMax, but only counts 1 to FishMax are reported.
			// GigantStandby is sent once, when the count reaches FishMax.
			if (fishCount <= FishMax){
				playController.SendMessage("FishCountUp", fishCount);
				if (fishCount == FishMax){
					playController.SendMessage("GigantStandby");
				}
			}
			gameObject.audio.PlayOneShot (audioClip[3]);
		} 
		else if (collider.tag.Equals("Enemy")) {
			gameObject.audio.PlayOneShot (audioClip[2]);
			onEnemyCollisionEnter(collider);
		} 
		else if (collider.tag.Equals("ItemCat")) {
			gameObject.audio.PlayOneShot (audioClip[6]);
			onItemCatCollisionEnter(collider);
		}else if (collider.tag.Equals("BonusStage")) {
			playController.SendMessage("OnBonusEnd");
		}
	}
	/// <summary>
	/// プレイヤーがエネミーに当たった時
	/// </summary>
	/// <param name="colliderObj">Collider object.</param>
	private void onEnemyCollisionEnter(GameObject colliderObj)
	{
		Enemy _enemy = colliderObj.GetComponent<Enemy>();
				
		// The hit flag keeps one enemy from causing damage on more than one contact.
		if(!_enemy.hit){

			_enemy.hit = true;
			// 接触エフェクト表示
			Vector3 damagePosition = (colliderObj.transform.position + gameObject.transform.position) * 0.5f;
			DamageEffect.SetActiveRecursively(true);
			// The effect sits halfway between the two objects, moved one unit along negative z.
			DamageEffect.transform.position = damagePosition + Vector3.back;
			StartCoroutine(damageEffectVanish());
			
			// While invincible or in gigant mode, the effect still shows but nothing is lost.
			if(invincibleFlg || gigantFlg)
			{
				return;
			}

			PlasterEffect.SetActive (true);
			// ダメージ処理
			int henchmanCount = getHenchmanCount();

			if (0 < henchmanCount) {

				// BlinkCount is shared with invincibleEffect, so it is set before the coroutine
				// starts.
				BlinkCount = DamageBlinkCount;
				StartCoroutine (invincibleEffect());

				Henchmans.SendMessage ("BroadcastTumble");
			} else {

				GameMaster.GameOver();
				tumble();
			}
		}
	}

	/// <summary>
	/// エネミーと触れた時のエフェクトを消すコルーチン
	/// </summary>
	/// <returns>The effect vanish.</returns>
	private IEnumerator damageEffectVanish()
	{
		yield return new WaitForSeconds (0.2f);
		DamageEffect.SetActiveRecursively(false);
	}

	/// <summary>
	/// 無敵タイム
	/// 点滅エフェクト
	/// </summary>
	/// <returns>The effect.</returns>
	private IEnumerator invincibleEffect()
	{
		invincibleFlg = true;
		

		int count = 0;
		// Each pass toggles visibility and waits BlinkInterval, so 6 blinks at 0.1 seconds give
		// 0.6 seconds of invincibility, always ending with the sprite shown.
		while (count < BlinkCount) {
			sprite.enabled = sprite.enabled ? false : true;
			yield return new WaitForSeconds (BlinkInterval);
			count++;
		}

		sprite.enabled = true;
		invincibleFlg = false;
		PlasterEffect.SetActive (false);
		yield break;
	}


	/// <summary>
	/// プレイヤーがふっ飛ぶ演出。
	/// </summary>
	private void tumble()
	{
		GigantButton.SetActiveRecursively(false);
		iTween.Stop(gameObject);
		Rect outsize = sprite.atlas.GetSprite(jumpSpriteFrameName).outer;
		// Scales the object to the outer size of the jump frame before switching to it, then turns
		// it to 270 degrees over half a second.
		transform.localScale = new Vector3(outsize.width, outsize.height, 1);
		spriteAnimation.enabled = false;
		transform.rotation = Quaternion.Euler(Vector3.zero);
		sprite.spriteName = jumpSpriteFrameName;
		iTween.RotateTo(gameObject, iTween.Hash("z", 270, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "OnTumbleComplete"));
	}
	/// <summary>
	/// 「OnTumbleComplete」メソッド
	/// プレイヤーがふっとんだ後のリザルト表示
	/// </summary>
	private void OnTumbleComplete()
	{
		Play.SendMessage("OnTumbleFinish");
	}
	private void onItemCatCollisionEnter(GameObject hitObj)
	{
		ItemCat _itemCat = hitObj.GetComponent<ItemCat>();
		Debug.Log ("rigidbody.velocity.y : " + rigidbody.velocity.y);
		if(!_itemCat.hitFlg){

			_itemCat.hitFlg = true;
			
			// A cat only throws the player when touched in the air while not rising; the cat is
			// marked as used even when this test fails.
			if(jumpCount != 0){
				if(rigidbody.velocity.y <= 0){
					iTween.Stop(gameObject);
					invincibleFlg = true;
					// A jumpCount of 2 counts the throw as two jumps, so with level 3 one more tap
					// jump remains before landing.
					jumpCount = 2;
					playController.SendMessage("BonusStandby");
					_itemCat.SendMessage("setThrowUpTexture");
					StartCoroutine(itweenJump());
				}
			}
		}
	}
	private IEnumerator itweenJump()
	{
		Vector3 now = gameObject.transform.localPosition;
		Vector3 moveto = new Vector3(now.x, now.y + 700f, now.z);
		// Moves 700 local units up over one second; OnThrowUpComplete then stops the motion and
		// starts the bonus stage. Invincibility lasts only the first 0.1 seconds.
		iTween.MoveTo(gameObject, iTween.Hash ("islocal", true, "position", moveto , "time", 1.0f, "oncomplete", "OnThrowUpComplete"));
		yield return new WaitForSeconds(0.1f);
		invincibleFlg = false;
	}
	private void OnThrowUpComplete(){
		rigidbody.velocity = Vector3.zero;
		playController.SendMessage("OnBonusStart");
	}
	/// <summary>
	/// ヘンチマンのカウント
	/// </summary>
	/// <returns>The henchman count.</returns>
	private int getHenchmanCount() {
		int henchmanCount = 0;
		int childCount = Henchmans.transform.childCount;
		Henchman henchman = null;

		for(int i=0; i<childCount; i++) {
			henchman = Henchmans.transform.GetChild(i).GetComponent<Henchman>();
			// Only FOLLOWING children count, so waiting or tumbling followers do not shield the
			// player.
			if (henchman.status == Henchman.HENCHMAN_STATUS.FOLLOWING) {
				henchmanCount++;
			}
		}
		return henchmanCount;
	}

	/// <summary>
	/// ジャイガメスタート
	/// </summary>
	private void GigantStart(){

		gigantFlg = true;
		GigantPanel.SetActiveRecursively(true);
		playerSprite.enabled = false;
	}
	/// <summary>
	/// ジャイガメストップ
	/// </summary>
	private void GigantEnd(){
	
		GigantPanel.SetActiveRecursively(false);
		playerSprite.enabled = true;
		// intパラメータ初期化
		fishCount = 0;
		// Gigant mode ends with the fish count reset and GigantEndBlinkCount toggles of
		// invincibility.
		BlinkCount = GigantEndBlinkCount;
		StartCoroutine(invincibleEffect());
		//無敵タイマー

		gigantFlg = false;
	}
	private void BonusStart(){
		rigidbody.velocity = Vector3.zero;
	}
	private void BonusEnd(){
		Vector3 endJump = transform.localPosition;
		// Restarts the player from a local height of 600 with no speed for the return to the
		// normal stage.
		endJump.y = 600f;
		gameObject.transform.localPosition = endJump;
		rigidbody.velocity = Vector3.zero;
	}

	public void GetSe(){
		// Called by a follower when the player touches it.
		gameObject.audio.PlayOneShot (audioClip [1]);
	}


}
