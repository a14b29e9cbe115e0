using System;
using UnityEngine;

/// <summary>
/// 降ってくる敵
/// </summary>
public class EnemyFall : Enemy {
	
	/// <summary>
	/// The rope.
	/// </summary>
	public GameObject rope;
	
	/// <summary>
	/// 初期化
	/// </summary>
	public void Start(){
		base.Start();
		// Overrides the base setting just made, so the order of these two lines matters.
		spriteAnimation.isPixelPerfect = true;
		
		//スクリーンの下からスクリーンに繋がっている
		//紐のｘ座標まで移動してくるまでは左に移動しない
		onStage = false;
		onFall = true;
		
		// Slides to local x 355 in 0.5 s. UpdateHandler keeps the rope on the enemy's x every
		// frame.
		iTween.MoveTo(gameObject, iTween.Hash("x", 355, "time", 0.5f , "islocal" , true , "onupdate" , "UpdateHandler" , "oncomplete" , "CompleteHandler"));
		
	}

	/// <summary>
	/// iTween更新
	/// </summary>
	public void UpdateHandler()
	{
		rope.transform.localPositionX(this.transform.localPosition.x);
	}

	/// <summary>
	/// iTween終了
	/// </summary>
	public void CompleteHandler()
	{
		////0.5秒後fall
		Invoke("fallEnemy", .5f);
	}

	/// <summary>
	/// 敵を地下へ落下
	/// </summary>
	public void fallEnemy(){
		// free fall
		rigidbody.useGravity = true;
		//紐が切れる
		rope.transform.localPositionX(600);
		//移動は左へ
		onStage = true;
	}


	/// <summary>
	/// コリジョンが当たったとき呼び出す
	/// </summary>
	/// <param name='collider'>
	/// プレイヤーオブジェクト
	/// </param>
	new void OnCollisionEnter(Collision collision) {
		onCollision(collision.gameObject);
	}
	
	/// <summary>
	/// トリガーが当たった時
	/// </summary>
	/// <param name='collider'>
	/// プレイヤーオブジェクト
	/// </param>
	new void OnTriggerEnter(Collider collider) {
		onCollision(collider.gameObject);
	}
	
	new void onCollision(GameObject collider){
		
		// The giant-form knock-away is still handled by the base.
		base.onCollision(collider);
		
		if(collider.tag.Equals("StaticObj")){
			onBottomStageCollision();
		}
	}

	/// <summary>
	/// 地面当たった時
	/// </summary>
	void onBottomStageCollision(){
		//地面についたらそこから移動しない
		rigidbody.useGravity = false;
		//止まるように
		rigidbody.velocity = Vector3.zero;
		// Becoming a trigger stops further physical contact. Y is pinned at -135 and the animation
		// switches to the "pan2_" frames.
		collider.isTrigger = true;
		
		this.transform.localPositionY(-135);
		
		spriteAnimation.namePrefix = "pan2_";
	}
	
	/// <summary>
	/// 片付け
	/// </summary>
	void OnDestroy(){
	}
	
}
