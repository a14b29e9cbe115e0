using UnityEngine;

/// <summary>
/// ネコのアイテム
/// </summary>
public class ItemCat : Item{
	public string ThrowUpNamePrefix;

	private UISprite uiSprite;
	
	/// <summary>
	/// 当たったかどうか
	/// </summary>
	public bool hitFlg;
	
	/// <summary>
	/// 初期化
	/// </summary>
	void Awake () {
		uiSprite = this.gameObject.GetComponent<UISprite>();
		hitFlg = false;
	}
	
	/// <summary>
	/// 吸い込まれるテクスチャに変更
	/// </summary>
	void setThrowUpTexture(){
		
        // The field holds a full sprite name, used as is.
        uiSprite.spriteName = ThrowUpNamePrefix;
		
		
	}
	
	/// <summary>
	/// ネコは吹っ飛ばされて消えていく。
	/// 親は生成された＋ranodumな座標に登場するゲームオブジェクト。
	/// 親の子供にネコがいるので
	/// ネコを消す際には親も消さないといけない
	/// </summary>
	void OnDestroy(){
		// The cat must have a parent. Removing the cat also removes the spawned holder it sits
		// under.
		Destroy(this.transform.parent.gameObject);
	}
}
