using System;
using UnityEngine;

/// <summary>
/// 飛ぶ敵
/// </summary>
public class Enemy : MonoBehaviour {
	public GameObject Player;
	public bool hit;
	public bool ignored;
	protected bool onStage = false;
	protected bool onFall = false;
	protected UISpriteAnimation spriteAnimation;
	
	private Player playerScript;
	
	/// <summary>
	/// 初期化
	/// </summary>
	public void Awake () {
		// Player must be set in the inspector before Awake runs.
		playerScript = Player.GetComponent<Player>();
	}
	
	public void Start () {
		spriteAnimation= gameObject.GetComponent<UISpriteAnimation>();
		// アニメーションでスプライトのピクセルが重なるようにするのオフ
		spriteAnimation.isPixelPerfect = false;
	}
	
	// Update is called once per frame
	public void Update () {
		
		// Stays still until StartMove, which Generator sends after spawning.
		if(onStage) {
			// 左へ移動する
			transform.Translate(Vector3.left * PlayController.moveSpeed * Time.deltaTime);
		}
		
	}
	
	/// <summary>
	/// ゲームスタートで消えます
	/// </summary>
	public void GameStart(){
		// Deactivates first. An enemy that never started survives DestroyEnemy, so a scene
		// template stays inactive instead of being destroyed.
		this.gameObject.active = false;
		
		DestroyEnemy();
	}
	
	/// <summary>
	/// スタートフラグがたつと動く
	/// </summary>
	public void StartMove(){
		onStage = true;
	}
	
	/// <summary>
	/// ゲームスタートフラグがたてばオブジェクトを画面から消す
	/// </summary>
	public void DestroyEnemy(){
		//ステージ内にいればKill
		if(onStage || onFall){
			// Only enemies that have started or are falling are destroyed, so the templates
			// Generator clones survive these events.
			Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// ボーナススタートで消えます
	/// </summary>
	void BonusStart(){
		DestroyEnemy();
	}
	
	
	/// <summary>
	/// コリジョンが当たったとき呼び出す
	/// </summary>
	/// <param name='collider'>
	/// プレイヤーオブジェクト
	/// </param>
	protected void OnCollisionEnter(Collision collision) {
		this.onCollision(collision.gameObject);
	}
	
	/// <summary>
	/// トリガーが当たった時
	/// </summary>
	/// <param name='collider'>
	/// プレイヤーオブジェクト
	/// </param>
	protected void OnTriggerEnter(Collider collider) {
		this.onCollision(collider.gameObject);
	}
	
	protected void onCollision(GameObject collider){
		if(collider.tag.Equals("Player")) {
			// Touching the player does nothing here unless the player is in giant form.
			if (playerScript.gigantFlg){
				onCollisionGigant();
			}
		}
	}
	
	/// <summary>
	/// 巨人化時のコリジョン
	/// </summary>
	protected void onCollisionGigant(){
		
		//ステージの上に飛んで消える
		Vector3 pos = gameObject.transform.localPosition;
		// Flies 400 right, 640 up and 500 toward -z over one second. OnRemoveComplete then
		// destroys it.
		Vector3 removePos = new Vector3(pos.x + 400 , pos.y + 640 , pos.z - 500);
		iTween.MoveTo(this.gameObject,iTween.Hash("islocal",true,"position",removePos,"time",1.0f,"oncomplete","OnRemoveComplete"));
		
	}
	
	protected void OnRemoveComplete()
	{
		DestroyEnemy();
	}
}
