/*
 * Initializes Unity Ads on start when the platform supports them, and ShowAd plays the rewarded
 * video placement if it is ready. The result callback grants 250 coins only on a finished view. It
 * adds them to the saved total, logs an analytics event and refreshes the coin label.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class VideoAd : MonoBehaviour {

	public GoogleAnalyticsV3 googleAnalytics;
	public Text monedas;

	// Use this for initialization
	void Start () {
		if (Advertisement.isSupported) {
			// Ads become ready only once initialized.
			if (!Advertisement.IsReady("YOUR_UNITY_ADS_GAME_ID"))
			{
				Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
				Debug.Log("Advertisement initialized.");
			}
		}
		else{
			Debug.LogWarning("Advertisement not supported.");
			Debug.Log("Android!!! D:");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void Awake(){

	}

	public void ShowAd(){

		if (Advertisement.IsReady("rewardedVideo"))
		{
			Advertisement.Show("rewardedVideo", new ShowOptions(){resultCallback = AdCallbackhandler});
		}
		else
		{
			Debug.LogWarning("Advertisement not ready.");
		}

	}

	void AdCallbackhandler(ShowResult result){

		switch(result){
		case ShowResult.Finished: 
			Debug.Log ("Ad Entregado. Entregando Monedas...");
			googleAnalytics.LogEvent("Video", "Visto", "Entrega de 250 Monedas", 5);
			// The coin total is kept in PlayerPrefs under totalcoins. A missing key reads as 0, so
			// the first reward stores 250.
			int moneyAux=PlayerPrefs.GetInt("totalcoins");
			moneyAux+=250;
			PlayerPrefs.SetInt("totalcoins",moneyAux);
			monedas.text=""+moneyAux;
			break;
		case ShowResult.Skipped: 
			Debug.Log ("Ad Descartado. No damos nada...");
			break;
		case ShowResult.Failed: 
			Debug.Log ("Ad Fallo. No hay dinero😦 ");
			break;
		}

	}


}
