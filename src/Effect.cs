using System;
using UnityEngine;

/// <summary>
/// 向こう側のスクリプト
/// </summary>
public class Effect : MonoBehaviour {
	
	/// <summary>
	/// ゲームスタートで消えます
	/// </summary>
	public void GameStart(){
		// Also deactivates every child.
		this.gameObject.SetActiveRecursively(false);
	}

	// Update is called once per frame
	void Update () {
		//ずっと左へ移動していく
		if(!this.gameObject.tag.Equals("BonusArrow")){
			// BonusArrow-tagged objects stay where they are. Everything else scrolls at the shared
			// speed.
			transform.Translate(Vector3.left * PlayController.moveSpeed * Time.deltaTime);
		}
	}
}
