/*
 * Acts as the trigger at the edge of the screen: enemies, cat, fish, star-base items and static
 * objects that enter it are destroyed, while a Henchman is sent HenchmanScreenOut instead.
 */
using System;
using UnityEngine;

/// <summary>
/// 消滅ライン
/// </summary>
public class EndLine : MonoBehaviour {
	
	/// <summary>
	/// 当たった時
	/// </summary>
	/// <param name='collider'>
	/// Collider.
	/// </param>
	public void OnTriggerEnter(Collider collider) {
		if(collider.tag.Equals("Enemy")|| collider.tag.Equals("ItemCat") || collider.tag.Equals("ItemFish") || collider.tag.Equals("ItemStarBase") || collider.tag.Equals("StaticObj")){
			Destroy(collider.gameObject);
		}else if(collider.tag.Equals("Henchman")){
			collider.transform.gameObject.SendMessage("HenchmanScreenOut");
		}
	}
}
