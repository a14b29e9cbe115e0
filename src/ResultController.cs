/*
 * Each time the result panel is enabled, it logs a Result analytics event, credits the run's stars
 * as coins and fills the score labels. It also submits the total to the ranking board, records a
 * beaten high score and requests an on-demand ad. OnTop and OnRetry forward button presses to
 * RootObject.
 */
using UnityEngine;

public class ResultController : MonoBehaviour {

	public GameObject RootObject;
	
	public GameObject	hiScoreLabel;
	public GameObject	scoreDistanceLabel;
	public GameObject	scoreStarLabel;
	public GameObject	scoreTotalLabel;
	public GameObject	newRecord;

	private int	getCharaCount;
	
	// Use this for initialization
	void OnEnable()
	{
		showResult();
		
		aidAd();
	}
	
	void showResult()
	{
		GALevel log = new GALevel();
		log.Level = "Result";
		GoogleAnalytics.instance.Add(log);
		GoogleAnalytics.instance.Dispatch();		
		
		// The stored high score is read before this run can replace it. The stars are credited
		// again on every enable.
		int hiScore = DataManager.GetInstance().GetHiscore();
		DataManager.GetInstance().addMyCoins(Score.star);
		
		hiScoreLabel.SendMessage("setNumber",hiScore);
		scoreDistanceLabel.SendMessage("setNumber",Score.distance);
		scoreStarLabel.SendMessage("setNumber",Score.star);
		scoreTotalLabel.SendMessage("setNumber",Score.total);
		
		RankingPlugin.sendScore(Score.total);
		
		// The comparison is strictly greater: a total equal to the old high score shows no new
		// record, while 500 followed by 501 does.
		if(hiScore < Score.total)
		{
			newRecord.SetActiveRecursively(true);
			DataManager.GetInstance().SetHiscore(Score.total);
		}
		else
		{
			newRecord.SetActiveRecursively(false);}
	}
	void OnTop()
	{
		Debug.Log("ResultController.OnTop");
		RootObject.SendMessage("startTop");
	}
	
	void OnRetry()
	{
		Debug.Log("ResultController.OnRetry");
		RootObject.SendMessage("OnGameStart");
	}
	
	void aidAd()
	{
		AidController.instance.OnDemand();
	}
	
}
