using System;
using UnityEngine;

/// <summary>
/// 背景スクリプト
/// </summary>
public class Back : MonoBehaviour {
	//追従ターゲット
	public GameObject target;
	
	/// <summary>
	/// 消滅ライン通過で自分の位置を更新する
	/// </summary>
	/// <param name='obj'>
	/// Object.
	/// </param>
	void OnTriggerExit(Collider obj){

		// Only leaving the EndLine trigger moves the background. Other colliders are ignored.
		if(obj.gameObject.tag.Equals("EndLine")){
			setToPosition();
		}
	}


	/// <summary>
	/// 追従ターゲットの位置に自分の位置を合わせる
	/// </summary>
	void setToPosition(){

		//オレンジの画像の端から端までしか位置を調整できないので
		//１ずらして表示。
		if(target != null){
			// Only x changes. E.g. a target at x -500 puts this background at x 1261.
			this.gameObject.transform.localPosition = new Vector3 (target.transform.localPosition.x + 1761,
		                                                       this.gameObject.transform.localPosition.y,
		                                                       this.gameObject.transform.localPosition.z);
		}else{
			Debug.Log("target == null");
		}
	}
}
