/*
 * Relays player events to the follower objects under this one. Jumps go to every child, a hit
 * tumbles only one following child, and bonus start and end hide and restore the first four
 * children.
 */
using UnityEngine;

public class Henchmans : MonoBehaviour {

	/// <summary>
	/// プレイヤーが触られた時のヘンチマンの振る舞いを指示するメソッド。
	/// controller側でシーケンスを決めれる。
	/// </summary>
	public void BroadcastJump(){
		// Jumps are skipped in bonus mode, and DontRequireReceiver lets children without
		// HenchmanJump ignore the message.
		if (transform.childCount > 0 && !PlayController.isBonusMode) {
			gameObject.BroadcastMessage ("HenchmanJump", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void BroadcastDamege(){
		if (transform.childCount > 0) {
			gameObject.BroadcastMessage ("HenchmanDamege");
		}
	}
	
	public void BroadcastTumble(){
		if (transform.childCount > 0) {
			int childCount = transform.childCount;
			// 先頭
			for(int i = childCount; 0 < i; i--)
			{
				Transform child = transform.GetChild(i-1);
				Henchman henchman = child.gameObject.GetComponent<Henchman>();
				
				if (henchman.status == Henchman.HENCHMAN_STATUS.FOLLOWING) {
					child.SendMessage ("HenchmanTumble");
					break;
				}
			}
		}
	}
	//プレイヤーがエネミーとかに触ったら何かする
	public void BroadcastDamegeAfter(){
		if (transform.childCount > 0) {
			gameObject.BroadcastMessage ("HenchmanDamegeAfter");
		}
	}

	private void BonusStart(){
		// Expects at least four children, since GetChild needs each index from 0 to 3.
		for(int i=0; i<4; i++){
			GameObject child = gameObject.transform.GetChild(i).gameObject ;
			Henchman henchman = child.gameObject.GetComponent<Henchman>();
			
			if (henchman.status == Henchman.HENCHMAN_STATUS.FOLLOWING) {
				child.active = false;
			}else{
				child.active = false;
			}
		}
	}

	private void BonusEnd(){
		for(int i=0; i<4; i++){
			GameObject child = gameObject.transform.GetChild(i).gameObject ;
			Henchman henchman = child.gameObject.GetComponent<Henchman>();
			if (henchman.status == Henchman.HENCHMAN_STATUS.FOLLOWING) {
				child.active = true;
			}
		}
	}




}
