// Stand-ins for Google Analytics and AdMob (analytics and ad services, not rebuilt): they print what
// they are asked to log or show.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {
	public static GoogleAnalytics instance;

	void Awake(){ instance = this; }

	public void LogScreen(string title){ Debug.Log("analytics: screen " + title); }
}

public class AdmobAd {
	static AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance(){ return instance; }
	public void LoadInterstitialAd(){ Debug.Log("ad: interstitial loaded"); }
	public void ShowInterstitialAd(){ Debug.Log("ad: interstitial shown"); }
}
