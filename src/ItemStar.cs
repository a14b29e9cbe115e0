using UnityEngine;

/// <summary>
/// 星のアイテム
/// </summary>
public class ItemStar : Item {
	/// <summary>
	/// ゲームスタートで消えます
	/// </summary>
	void GameStart(){
		// Unlike Item.GameStart, this also deactivates children before destroying a started star.
		this.gameObject.SetActiveRecursively(false);
		DestroyItem();
	}
}
