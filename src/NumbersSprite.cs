/*
 * Shows an integer as a row of digit sprites, one child per digit, using the first child as the
 * template for any new ones.
 */
using UnityEngine;

/// <summary>
/// 数字を表示
/// </summary>
public class NumbersSprite : MonoBehaviour {
	//ナンバー間のパディング
	public float padding;
	//?_?_数字_?_?_の?_?_の文字列
	public string spriteNamePrefix = string.Empty;
	public string spriteNameSuffix = string.Empty;
		
	public void setNumber (int score){
		string num = score.ToString();
		int num_length = num.Length;

		GameObject nmbrObj = transform.GetChild(0).gameObject;
		Vector3 objScl = nmbrObj.transform.localScale;
		Vector3 objPos = nmbrObj.transform.localPosition;

		GameObject childObj = null;
		// Numberを生成するか上書きするか
		for(int i = 0; i < num_length; i++)
		{
			// Digits are read from the right, so child i shows the i-th digit counted from the
			// ones place: for 305, child 0 gets 5, child 1 gets 0 and child 2 gets 3.
			int index = num_length - 1 - i;		
			string	numStr	= num.Substring(index, 1);
			//子オブジェクトが足りない時は足す
			if(transform.childCount <= i)
			{
				childObj = Instantiate(nmbrObj) as GameObject;
				childObj.transform.parent = this.transform;
				// New children step left by the template width plus padding, starting from x 0:
				// with scale x 20 and padding 4, child 2 sits at -48.
				childObj.transform.localPosition = new Vector3(-(objScl.x + padding) * i, objPos.y, objPos.z);
				childObj.transform.localScale = objScl;
			}
			else
			{
				childObj = transform.GetChild(i).gameObject;
			}
			// テクスチャ差し替え
			UISprite childObjSprite = childObj.GetComponent<UISprite>();
			childObjSprite.spriteName = spriteNamePrefix + numStr + spriteNameSuffix;
			
		}		
		// 今表示しているスコアと前回のスコアの桁数が違うときに Number を削除
		// e.g.  9,999 -> 10,000 に切り替わったときに前回分のものを消す
		if(num_length < transform.childCount)
		{
			// 子オブジェクトの数が受け取ったナンバーの桁数より大きければ子オブジェクトを消す
			for(int i = transform.childCount, max = num_length; i > max; --i)
			{
				// Children beyond the digit count are destroyed from the end. Destroy takes effect
				// after the frame, so the childCount read by the loop does not shrink while it
				// runs.
				Destroy(transform.GetChild(i - 1).gameObject);
			}
		}
	}
}
