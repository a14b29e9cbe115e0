using UnityEngine;

/// <summary>
/// Metapsスクリプト
/// </summary>
public class Metaps : MonoBehaviour {
	//MetapsのクライアントID
	public string clientId;
	//MetapsのアプリケーションID
	public string applicationId;
	//MetapsのアプリケーションKEY
	public string applicationKey;
	//MetapsのユーザーID(ユーザーを同定できなくても、アプリ内ユニークなID)
	public string endUserId;
	private string scenario;
	//オファーウォールの開閉ハンドラ
	public TopController top;
    private string infoLabel = string.Empty;
	/// <summary>
	/// 初期化
	/// </summary>
	void Awake () {
        // The JNI calls below need this thread attached to the Java VM.
        AndroidJNI.AttachCurrentThread();

		Debug.Log("initialization");
		MetapsPluginAndroid.Initialize(clientId, applicationId, applicationKey, true, MetapsPluginAndroid.SdkModeProduction());
		// Handlers are added only here, and Awake runs once. OnDisable removes them.
		MetapsPluginAndroid.retrievePoints += MetapsRetrivePoints;
		MetapsPluginAndroid.finalizeOfferOnError += MetapsFinalizeOfferOnError;
	}
		
	/// <summary>
	/// Metaps起動
	/// </summary>
	private void showOfferWall()
	{
		// Before SDK initialization has finished, this call does nothing.
		if (MetapsPluginAndroid.IsInitializationFinished())
        {
			//Metaps用データチェック
			ConfirmMetaps();
			MetapsPluginAndroid.LaunchOfferWall(endUserId, scenario);
        }
	}


	/// <summary>
	/// Metapsのデータチェック
	/// </summary>
	private void ConfirmMetaps()
	{
        MetapsPluginAndroid.RunInstallReport();
	}
	
	/// <summary>
	/// ポイント取得
	/// </summary>
	/// <param name='points'>
	/// Points.
	/// </param>
	/// <param name='offer'>
	/// Offer.
	/// </param>
	public void MetapsRetrivePoints (int points, MetapsPluginAndroid.Offer offer)
	{

		// Points count one-to-one as coins and are saved before top refreshes its display.
		DataManager.GetInstance().addMyCoins(points);
		top.setMyCoins();
	}
 
	 
	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable() {
		MetapsPluginAndroid.retrievePoints -= MetapsRetrivePoints;
		MetapsPluginAndroid.finalizeOfferOnError -= MetapsFinalizeOfferOnError;
	}

	
		
	public void MetapsFinalizeOfferOnError (MetapsPluginAndroid.Offer offer) {
	}
	

}
