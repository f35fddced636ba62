// Stand-in for the AdMob plug-in: no ad service is reached; a banner or an interstitial shown prints a line.
using UnityEngine;

public enum AVAdPositionConfiguration { eAdConfigTopCenter }

public class AVAdMobManager {
	public static AVAdMobManager Instance = new AVAdMobManager();
	AVAdPositionConfiguration bannerPosition;
	bool interstitialReady;

	public void SetBannerConfiguration(AVAdPositionConfiguration position) { bannerPosition = position; }
	public void ShowBanner() { Debug.Log("AdMob: banner shown at " + bannerPosition); }
	public void CreateAdMobInterstitials() { interstitialReady = true; }
	public bool IsAdMobInterstitialReady() { return interstitialReady; }
	public void ShowAbMobIntersitial() { Debug.Log("AdMob: interstitial shown"); }
}
