using UnityEngine;

/// <summary>
/// 走る敵
/// </summary>
public class EnemyRunning : Enemy {
	
	/// <summary>
	/// 初期化
	/// </summary>
	public void Start(){
		base.Start();
	}
	
	// Update is called once per frame
	new public void Update () {
		
		// Runs at 1.65 times the scroll speed, so it closes in faster than the scenery.
		if(onStage) {
			// 左へ移動する
			transform.Translate(Vector3.left * PlayController.moveSpeed * Time.deltaTime*1.65f);
		}
	}
}
