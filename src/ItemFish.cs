using System;
using UnityEngine;

/// <summary>
/// 魚のアイテム
/// </summary>
public class ItemFish : Item {
	
	/// <summary>
	/// コリジョンが当たったとき呼び出す
	/// </summary>
	/// <param name='collider'>
	/// プレイヤーオブジェクト
	/// </param>
	public void OnCollisionEnter(Collision collision) {
		// The fish falls until it touches StaticObj.
		this.onCollision(collision.gameObject);
	}
	
	/// <summary>
	/// トリガーが当たった時
	/// </summary>
	/// <param name='collider'>
	/// プレイヤーオブジェクト
	/// </param>
	private void OnTriggerEnter(Collider collider) {

	}

	private void onCollision(GameObject colliderObj){
		
		if(colliderObj.tag.Equals("StaticObj")){
			onBottomStageCollisionEnter();
		}
	}
	
	/// <summary>
	/// 地面にあたった時
	/// </summary>
	private void onBottomStageCollisionEnter(){
		
		//地面についたらそこから移動しない
		rigidbody.useGravity = false;
		//止まるように
		rigidbody.velocity = Vector3.zero;
		// As a trigger it only raises OnTriggerEnter, which does nothing, so the fish stays where
		// it landed.
		collider.isTrigger = true;
	}
}
