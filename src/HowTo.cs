/*
 * Drives a two-page help panel: one UISprite switches between panelName[0] and panelName[1], with
 * Back shown only on the second page and Next only on the first. The panel is shown or hidden by
 * moving its parent along z to -10 or +10, not by deactivating it.
 */
using UnityEngine;

/// <summary>
/// ゲーム画面でのHowTo
/// </summary>
public class HowTo : MonoBehaviour {
	public UISprite howToPanel;

	public string[] panelName;
	
	public GameObject backButton;
	public GameObject nextButton;

	public void ShowHowTo(){
		howToPanel.spriteName = panelName[0];
		backButton.SetActive(false);
		nextButton.SetActive(true);
	}

	//戻るボタンイベント
	private void OnBack(){
		Debug.Log("OnBack");
		howToPanel.spriteName = panelName[0];
		backButton.SetActive(false);
		nextButton.SetActive(true);
		
	}
	
	//次へボタンイベント
	private void OnNext(){
		Debug.Log("OnNext");
		howToPanel.spriteName = panelName[1];
		nextButton.SetActive(false);
		backButton.SetActive(true);
	}
	
	//閉じるボタンイベント
	private void OnClose(){
		Debug.Log("OnClose");
		NendAdIcon.Instance.Show();
		OffHowTo();
	}
	
	//HowToを表示
	private void OnHowTo(){
		Debug.Log("SceneController.OnHowTo");
		howToPanel.transform.parent.localPosition = Vector3.back * 10;
		ShowHowTo();
	}
	
	//HowToを非表示（見えない位置に移動）
	private void OffHowTo(){
		Debug.Log("SceneController.OffHowTo");
		howToPanel.transform.parent.localPosition =  Vector3.forward * 10;
		
	}
}
