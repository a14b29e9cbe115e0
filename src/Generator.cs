/*
 * Instantiates copies of the enemy, item and roof templates set in the inspector, parents them
 * under the Enemies, Items or Roofs containers, copies the template's scale and position,
 * activates them and sends StartMove so their scripts begin scrolling left. Templates are chosen
 * with the integer form of UnityEngine.Random.Range, which excludes its upper bound, so a pick
 * runs from 0 to Length-1. Each new roof also gets a star placed above it through the
 * three-argument ItemStarGenerate.
 */
using System;
using UnityEngine;

/// <summary>
/// ゲームの生成ロジック
/// </summary>
public class Generator : MonoBehaviour {
	
	//画面に登場する敵＆アイテム達
	public GameObject Enemies;
	public GameObject Items;
	//生成される敵たち
	public GameObject[] EnemyObjs;
	
	//生成されるアイテム達
	public GameObject[] ItemStarObjs;
	public GameObject ItemCatObj;
	public GameObject ItemFishObj;
	
	
	public GameObject Roofs;
	public GameObject[] RoofObjs;
	
	void Awake(){
		// Frees assets that are no longer referenced when this object wakes, before any generation
		// runs.
		Resources.UnloadUnusedAssets();
	}
	

	/// <summary>
	/// アイテムスターを生成します
	/// </summary>
	void ItemStarGenerate(){
		//利用可能なアイテムスター
		int objIndex = UnityEngine.Random.Range(0,ItemStarObjs.Length);
      	// With an empty ItemStarObjs, Range returns 0 and this index fails.
      	GameObject obj = ItemStarObjs[objIndex];
		
		//生成する
		GameObject instanceObj = Instantiate(obj) as GameObject;
		// The parent is set first, so the scale and position copied next are measured in the Items
		// container's space.
		instanceObj.transform.parent = Items.transform;
		instanceObj.transform.localScale = obj.transform.localScale;		
		instanceObj.transform.localPosition = obj.transform.localPosition;
		instanceObj.SetActiveRecursively(true);
		// StartMove sets the onStage flag that Item.Update checks before it moves the star left.
		instanceObj.SendMessage("StartMove");
	}
	
	/// <summary>
	/// その屋根に合わせてアイテムスターを生成します
	/// </summary>
	void ItemStarGenerate(int roof, float x, float y){

        //利用可能なアイテムスター
        int objIndex;
		// Roof 4 always gets star template 6 at a fixed y of 270, ignoring the y passed in; every
		// other roof gets a random star.
		if(roof.Equals (4)){
			objIndex = 6;
			y = 270;
		}else {
			// For roof 6 the star is lowered by 135, so a y of 400 becomes 265.
			if(roof.Equals(6)){
				//台の場合は配置の調整をする
				y -=135;
			}
			//屋根の配置によって星の配置はランダムとする
			objIndex = UnityEngine.Random.Range(0,ItemStarObjs.Length);
		}
	      GameObject obj = ItemStarObjs[objIndex];
		
		//生成してゲームオブジェクトの配置を調整する
		GameObject instanceObj = Instantiate(obj) as GameObject;
		instanceObj.transform.parent = Items.transform;
		instanceObj.transform.localScale = obj.transform.localScale;		
		// The caller's x and y replace the template's position; only z comes from the template.
		instanceObj.transform.localPosition = new Vector3(x,
		                                                 y,
		                                                 obj.transform.localPosition.z);
		instanceObj.SetActiveRecursively(true);
		instanceObj.SendMessage("StartMove");
	}
	
	/// <summary>
	/// アイテム魚を生成します
	/// </summary>
	void ItemFishGenerate(){
		GameObject obj = ItemFishObj;
		
		GameObject instanceObj = Instantiate(obj) as GameObject;
		instanceObj.transform.parent = Items.transform;
		instanceObj.transform.localScale = obj.transform.localScale;
		
		
		instanceObj.transform.localPosition = obj.transform.localPosition;
		instanceObj.SetActive(true);
		instanceObj.SendMessage("StartMove");
	}
	
	/// <summary>
	/// アイテム猫を生成します
	/// </summary>
	void ItemCatGenerate(){
		GameObject obj = ItemCatObj;
		
		GameObject instanceObj = Instantiate(obj) as GameObject;
		instanceObj.transform.parent = Items.transform;
		instanceObj.transform.localScale = obj.transform.localScale;
		
		
		instanceObj.transform.localPosition = obj.transform.localPosition;
		instanceObj.SetActive(true);
		instanceObj.SendMessage("StartMove");
	}
	
	
	/// <summary>
	/// 敵を生成します
	/// </summary>
	void EnemyGenerate(){		
		//敵と生成するかどうかを判定
		int objIndex = UnityEngine.Random.Range(0,EnemyObjs.Length);
		
		//利用可能な敵の取得
		GameObject obj = EnemyObjs[objIndex];
		//生成
		GameObject instanceObj = Instantiate(obj) as GameObject;
		instanceObj.transform.parent = Enemies.transform;
		instanceObj.transform.localScale = obj.transform.localScale;
		
		//座標の調整
		instanceObj.transform.localPosition = obj.transform.localPosition;
		
		instanceObj.SetActive(true);
		
		instanceObj.SendMessage("StartMove");
	}
	
	/// <summary>
	/// 屋根を生成します
	/// </summary>
	void RoofGenerate(bool isFirst){
		
		// The first call lays out two starting roofs from templates 0 and 1 at x 0 and x 900;
		// later calls add one random roof at its template's own position.
		if(isFirst){
			for(int roofIndex = 0; roofIndex < 2; roofIndex++){
				GameObject roof = RoofObjs[roofIndex];
				GameObject instanceRoof = Instantiate(roof) as GameObject;
				// Starting roofs have their collider turned on here and their BoxCollider again
				// below; the random-roof branch leaves colliders as the template has them.
				instanceRoof.collider.enabled = true;
				instanceRoof.transform.parent = Roofs.transform;
				instanceRoof.transform.localScale = roof.transform.localScale;
				instanceRoof.transform.localPosition = new Vector3(roofIndex*900,
				                                                   roof.transform.localPosition.y,
				                                                   roof.transform.localPosition.z);
				//屋根のy成分が１４３で固定なので足す
				this.ItemStarGenerate(0, instanceRoof.transform.localPosition.x, instanceRoof.transform.localPosition.y + instanceRoof.transform.localScale.y + 100);
				instanceRoof.SetActive(true);
				instanceRoof.GetComponent<BoxCollider>().enabled= true;				
				instanceRoof.SendMessage("StartMove");
			}
		}else{
			// roofIndex both picks the template and selects the star rule for roofs 4 and 6, so
			// reordering RoofObjs changes where stars appear.
			int roofIndex = UnityEngine.Random.Range(0,RoofObjs.Length);
			
			GameObject roof = RoofObjs[roofIndex];
			GameObject instanceRoof = Instantiate(roof) as GameObject;
			instanceRoof.transform.parent = Roofs.transform;
			instanceRoof.transform.localScale = roof.transform.localScale;
			instanceRoof.transform.localPosition = roof.transform.localPosition;
			//スターを生成する
			this.ItemStarGenerate(roofIndex, instanceRoof.transform.localPosition.x, instanceRoof.transform.localPosition.y + instanceRoof.transform.localScale.y + 50);
			instanceRoof.SetActive(true);
			instanceRoof.SendMessage("StartMove");
			
		}
	}
}
