using UnityEngine;

/// <summary>
/// アイテムの基本クラス
/// </summary>
public class Item : MonoBehaviour {
	/// <summary>
	/// ステージフラグ
	/// </summary>
	protected bool onStage = false;
	
	/// <summary>
	/// 毎フレーム更新する処理
	/// </summary>
	public void Update () {
		
		// Items scroll only after StartMove.
		if(onStage) {
			// アイテムの動き
			transform.Translate(Vector3.left * PlayController.moveSpeed * Time.deltaTime);

		}
	}
	/// <summary>
	/// ゲームスタートで消えます
	/// </summary>
	protected void GameStart(){
		this.gameObject.active = false;

		// Templates never get StartMove, so this deactivates them without destroying them.
		DestroyItem();
	}
	

	/// <summary>
	/// アイテム動くフラグがたてば動く
	/// </summary>
	protected void StartMove(){
		onStage = true;
	}

	/// <summary>
	/// Destroies the item.
	/// </summary>
	protected void DestroyItem(){

		// Giant and bonus start and end all clear every started item through this check.
		if(onStage){
			//アイテムオブジェクトを削除
			Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// ゲームスタートで消えます
	/// </summary>
	protected void GigantStart(){
		DestroyItem();
	}
	
	/// <summary>
	/// ゲームスタートで消えます
	/// </summary>
	protected void GigantEnd(){
		DestroyItem();
	}
	
	/// <summary>
	/// ボーナススタートで消えます
	/// </summary>
	void BonusStart(){
		DestroyItem();
	}
	
	/// <summary>
	/// ボーナススタートで消えます
	/// </summary>
	void BonusEnd(){
		DestroyItem();
	}
}
