using UnityEngine;

/// <summary>
/// プラスタースクリプト（あしあと）
/// </summary>
public class PlasterScript : MonoBehaviour {

	/// <summary>
	/// 足跡表示位置
	/// </summary>
	public Transform position;
	
	/// <summary>
	/// 毎フレーム足跡表示
	/// </summary>
	void Update () {
		if(this.gameObject.activeSelf) {
			// Copies world rotation and position from the target each frame, so position must be
			// assigned.
			transform.rotation = position.rotation;
			transform.position = position.position;
		}
	}
}
