/*
 * Runs the edit popup opened from a character button. OnConfirm shows the character and its stars,
 * OnRelease shows the unlock offer, and OnLvUp shows the level-up cost. OnConfirm or OnRelease
 * stores the character number and the button position, and the later methods read those values, so
 * one of the two must run first. RelaseCheck and LvUpCheck spend coins through DataManager. On
 * success they close the popup, trigger SelectPanel's refresh and particles, and ask for the coin
 * count to be redrawn. On failure they show the failed view.
 */
using UnityEngine;

public class EditScript : MonoBehaviour {

	public UISprite editBackGround;
	public string[] backGroundNames;
	/// <summary>
	/// Each value indexes backGroundNames, so that array needs at least five entries in this order.
	/// </summary>
	public enum backName
	{
		BACK_CONFIRM = 0,
		BACK_LVUP1 = 1,
		BACK_LVUP2 = 2,
		BACK_FAILED = 3,
		BACK_RELEASE = 4,
	}
	public backName background;
	
	public GameObject whiteBack;
	public GameObject SelectPanel;
	
	public int[] unlockCoins;
	public int levelCoin1;
	public int levelCoin2;
	
	/// <summary>
	/// OnLvUp sets this cost and LvUpCheck spends it.
	/// </summary>
	int needCoin;
	
	int level;
	string selectCharacter;
	
	Vector3 selectCharaPosi;
	
	//---------------------------------

	public GameObject confirm;
	public UISprite charaSprite;
	public BoxCollider lvButton;
	public LevelStar lv;
	
	//--------------------------------
	
	public GameObject release;
	public UISprite charaSprite2;

	//--------------------------------
	
	public GameObject lvup;
	public UISprite charaSprite3;
	public LevelStar lv3;
	public NumbersSprite lvcoin;
	
	//--------------------------------
	
	public GameObject failed;
	
	public void OnConfirm(GameObject selectChara)
	{
		// The character number is the sixth character of the button's name; for example, "chara3"
		// gives "3". Names shorter than six characters throw, and only single-digit numbers are
		// read.
		string selectNumber = selectChara.name.Substring(5, 1);
		selectCharaPosi = selectChara.transform.position;
		selectCharacter = selectNumber;
		level = DataManager.GetInstance().getCharaLevel(selectCharacter);
		
		//LvMax
		if(level == 3) lvButton.enabled = false;
		else lvButton.enabled = true;
		
		confirm.SetActive(true);
		charaSprite.spriteName = "charaselect" + selectCharacter;
		lv.setLevel(selectCharacter);
		
		background = backName.BACK_CONFIRM;
		ChangeBackSprite();
	}
	
	public void StartButton()
	{
		// Sends the number stored by the last OnConfirm or OnRelease.
		transform.root.SendMessage("CharaChangeAndStart",selectCharacter);
	}
	
	public void OnRelease(GameObject selectChara)
	{
		string selectNumber = selectChara.name.Substring(5, 1);
		selectCharaPosi = selectChara.transform.position;
		selectCharacter = selectNumber;

		release.SetActive(true);
		charaSprite2.spriteName = "charaselect" + selectCharacter + "_cannat";

		background = backName.BACK_RELEASE;
		ChangeBackSprite();
	}
	
	public void RelaseCheck()
	{
		// unlockCoins is indexed by character number minus one, so "3" reads unlockCoins[2]; a
		// number beyond the array length throws.
		if(DataManager.GetInstance().enoughGetCharaCoins(unlockCoins[int.Parse(selectCharacter) - 1],selectCharacter))
		{
			Debug.Log("SUCCESS : RELEASE");
			SelectPanel.SendMessage("particleStart",selectCharaPosi);
			
			CloseEditPanel();

		    // Asks the grandparent object to redraw the coin count after coins were spent.
		    transform.parent.parent.SendMessage("setMyCoins");
		}
		else OnFailed();
	}
	
	public void OnLvUp()
	{
		confirm.SetActive(false);

		lvup.SetActive(true);
		charaSprite3.spriteName = "charaselect" + selectCharacter;
		lv3.setLevel(selectCharacter);
		// Level 1 uses levelCoin1 and BACK_LVUP1; any other level uses levelCoin2 and BACK_LVUP2.
		if(level == 1)
		{
			background = backName.BACK_LVUP1;
			needCoin = levelCoin1;
		} 
		else
		{
			background = backName.BACK_LVUP2;
			needCoin = levelCoin2;
		} 
		lvcoin.setNumber(needCoin);
		ChangeBackSprite();
	}
	
	public void LvUpCheck()
	{
		if(DataManager.GetInstance().enoughLevelUPCoins(needCoin,selectCharacter))
		{
			Debug.Log("SUCCESS : LEVEL UP");
			SelectPanel.SendMessage("particleStart",selectCharaPosi);
			
			CloseEditPanel();
		    transform.parent.parent.SendMessage("setMyCoins");
		}
		else OnFailed();
	}
	
	public void OnFailed()
	{
		// Hides every open view before the failed view is shown.
		CloseEditPanel();
		failed.SetActive(true);
		background = backName.BACK_FAILED;
		ChangeBackSprite();
	}
	
	public void ChangeBackSprite()
	{
		if(!editBackGround.gameObject.activeSelf) editBackGround.gameObject.SetActive(true);
		if(!whiteBack.gameObject.activeSelf) whiteBack.gameObject.SetActive(true);
		
	    editBackGround.spriteName = backGroundNames[(int)background];

		// Resizes the sprite to the native size of the newly chosen image.
		editBackGround.MakePixelPerfect();
	}
	
	public void CloseEditPanel()
	{
		// Only direct children are hidden; this object itself stays active.
		for (int I = 0; I < this.transform.childCount; I++)
		{
			this.transform.GetChild(I).gameObject.SetActive(false);
		}
	}
}
