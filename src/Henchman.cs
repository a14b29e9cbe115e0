using UnityEngine;
using System.Collections;

/// <summary>
/// A follower: it waits at its default spot, joins the player on contact, copies jumps after a
/// delay and is knocked away in place of the player.
/// </summary>
public class Henchman : Character {

	private Player player;
	public GameObject Player;

	// プレイヤーの隣（右）
	public float jumpDelay;
	public float RunningPositionX;
	public float RunningPositionZ;

	public HENCHMAN_STATUS status;
	public enum HENCHMAN_STATUS {
		DEFAULT,
		MOVING,
		FOLLOWING,
		DEAD,
	}

	private bool disable;		// 無効化フラグ
	private bool followFlg;		// プレイヤーについていくフラグ
	
	/// <summary>
	/// The default position.
	/// </summary>
	[SerializeField]
	private Vector3 defaultPosition;
	
	/// <summary>
	/// The default size.
	/// </summary>
	[SerializeField]
	private Vector3 defaultSize;
	
	/// <summary>
	/// The default name of the sprite.
	/// </summary>
	[SerializeField]
	private string defaultSpriteName;

	public bool flag;


	public void Awake() {
		player = this.Player.GetComponent<Player>();

		defaultSize = transform.localScale;
		defaultPosition = transform.localPosition;
	}

	/// <summary>
	/// 「OnEnable」メソッド
	/// 有効化された時に呼ばれる処理を記載します
	/// </summary>
	public void OnEnable()
	{
		CharaSetting();
		sprite.spriteName = baseName+ "_1";
		defaultSpriteName = sprite.spriteName;
	}

	// Update is called once per frame
	private void Update () {
		switch(status) {
		case HENCHMAN_STATUS.MOVING:
			updateMove();
			break;
		case HENCHMAN_STATUS.DEAD:
			// A knocked-away follower keeps scrolling with the stage until VanishHenchman
			// deactivates it.
			transform.Translate(Vector3.left * PlayController.moveSpeed * Time.deltaTime);
			break;
		default:
			break;
		}
	}

	protected void land () {
		if (!enabled) {
			return;
		}
		base.land();
	}

	/// <summary>
	/// Raises the game start event.
	/// ゲームスタート
	/// </summary>
	public void GameStart() {
		if (!flag) {
			returnDefault ();
		}
	}

	/// <summary>
	/// Raises the henchman start event.
	/// ヘンチマンスタート
	/// </summary>
	public void HenchmanStart() {
		status = HENCHMAN_STATUS.MOVING;
	}





	/// <summary>
	/// 動いているメソッド
	/// </summary>
	private void updateMove() {
		transform.Translate(Vector3.left * PlayController.moveSpeed * Time.deltaTime);
		
		if (disable) {
			return;
		}

		// Once the game is over, the follower keeps scrolling but stops checking whether to start
		// following.
		if (GameMaster.IsGameOver()) {
			disable = true;
			return;
		}

		if (followFlg) {
			switchFollowing ();
		}
	}

	/// <summary>
	/// プレイヤーが触れたらついていく。
	/// </summary>
	/// <param name="hit">Hit.</param>
	private void OnTriggerEnter(Collider hit) {

		if(hit.gameObject.tag.StartsWith("Player")){		// プレイヤーに触れた時

			player.GetSe();
			if(!player.invincibleFlg){					// 無敵じゃない場合
				onTriggerEnterPlayer();					// プレイヤーについていく
			}
		}
	}

	/// <summary>
	/// プレイヤー触った時
	/// </summary>
	public void onTriggerEnterPlayer()
	{
		spriteAnimation.enabled = true;
		followFlg = true;
	}

	/// <summary>
	/// Switchs the following.
	/// </summary>
	public void switchFollowing() {
		status = HENCHMAN_STATUS.FOLLOWING;
		// A follower becomes a solid body with gravity, so it can collide and land like the
		// player.
		collider.isTrigger = false;

		rigidbody.useGravity = true;
		transform.localPosition = new Vector3(RunningPositionX, transform.localPosition.y, RunningPositionZ);
	}

	/// <summary>
	/// ジャンプして自分たちの前にいるヤツを表示させる
	/// </summary>
	public void HenchmanJump() {
		if( status == HENCHMAN_STATUS.FOLLOWING && enabled){
			StartCoroutine (delayJump ());
		} 
	}
	/// <summary>
	/// プレイヤーがジャンプしてからjumpDelayの時間後に実行。
	/// </summary>
	/// <returns>The jump.</returns>
	private IEnumerator delayJump() {
		yield		 return new WaitForSeconds(jumpDelay);

		// Skipped while the player is invincible, so followers don't jump during blinking or the
		// cat throw.
		if(!player.invincibleFlg){
			jump ();
		}

	}
	
	public void OnCollisionEnter(Collision collision) {
		if (status == HENCHMAN_STATUS.FOLLOWING) {
			land ();
		}
	}

	/// <summary>
	/// プレイヤーがエネミーとぶつかった時の命令。
	/// </summary>
	private void HenchmanTumble() {

		status = HENCHMAN_STATUS.DEAD;
		iTween.Stop(gameObject);
		transform.rotation = Quaternion.Euler(Vector3.zero);
		spriteAnimation.enabled = false;
		sprite.spriteName = rotateSpriteFrameName;
		
		// ふっとんだときの速度。１＜小＜中＜大
		Vector3 velocity = new Vector3(0, 2, 0);
		rigidbody.velocity = velocity;

		// Leaves 0.25 s for the knock-up before the follower is deactivated.
		Invoke ("VanishHenchman", 0.25f);
	}

	private void VanishHenchman(){
		gameObject.SetActive (false);
	}

	//今使われてない(OnBecameInvisible)の代わり
	private void HenchmanScreenOut() {
		returnDefault();
	}

	/// <summary>
	/// type4のオブジェクトを初期位置に戻すメソッド
	/// </summary>
	public void returnDefault()
	{
		// Puts back everything switchFollowing changed: trigger mode, no gravity, the default
		// position, scale and sprite.
		status = HENCHMAN_STATUS.DEFAULT;
		
		iTween.Stop(gameObject);

		rigidbody.useGravity = false;

		collider.isTrigger = true;

		// |
		// | velocity(速度)をリセット
		rigidbody.velocity = Vector3.zero;

		// |
		// | rotationをリセットしちゃいます
		transform.rotation = Quaternion.Euler(Vector3.zero);
		
		transform.localPosition = defaultPosition;
		
		transform.localScale = defaultSize;
		
		spriteAnimation.enabled = false;

		sprite.spriteName = defaultSpriteName;

		// |
		// | 低負荷化の為の無効化
		disable = false;
		// A follower picked up in an earlier run waits to be touched again.
		followFlg = false;
	}
}
