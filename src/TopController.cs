/*
 * Sets up the title screen when ShowTop arrives: it logs analytics, hides the select panel and
 * every edit popup child, and shows the high score and coins. It then unloads unused assets.
 * setMyCoins can be called again at any time to redraw the coin count after it changes.
 */
using UnityEngine;

public class TopController : MonoBehaviour {

	public GameObject	hiScoreLabel;
	public GameObject	myCoinsaLabel;
	public GameObject SelectPanel;
	
	public GameObject	EditPanel;
	
	void Start()
	{
		// This event is logged once when the object starts; ShowTop logs it again on every return
		// to the title screen.
		GALevel log = new GALevel();
		log.Level = "Title";
		GoogleAnalytics.instance.Add(log);
		GoogleAnalytics.instance.Dispatch();
	}
	
	void ShowTop()
	{
		GALevel log = new GALevel();
		log.Level = "Title";
		GoogleAnalytics.instance.Add(log);
		GoogleAnalytics.instance.Dispatch();
		
		SelectPanel.SetActiveRecursively(false);
		
		Debug.Log("EditPanel Count : " + EditPanel.transform.childCount);
		// Hides edit popups that are still open from an earlier visit.
		for (int I =0; I < EditPanel.transform.childCount; I++) EditPanel.transform.GetChild(I).gameObject.SetActive(false);
		
		var hiScore = DataManager.GetInstance().GetHiscore();
		
		//hiScore
		hiScoreLabel.SendMessage("setNumber",hiScore);
		
		//myCoins
		setMyCoins();
		
		// Unity runs this unload asynchronously.
		Resources.UnloadUnusedAssets();
	}
	
	public void setMyCoins()
	{
		var myCoins = DataManager.GetInstance().getMyCoins();
		myCoinsaLabel.SendMessage("setNumber",myCoins);
	}
	
	void OnCharaSelect()
	{
		SelectPanel.SetActiveRecursively(true);
	}

	void OffCharaSelect()
	{
		SelectPanel.SetActiveRecursively(false);
	}
	
}
