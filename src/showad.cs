/*
 * Initializes the AdMob ad singleton and preloads an interstitial ad at start.
 */
using UnityEngine;

public class showad : MonoBehaviour
{
	private void Start()
	{
		AdmobAd.Instance().Init("YOUR_ADMOB_AD_UNIT_ID");
		AdmobAd.Instance().LoadInterstitialAd();
	}

	private void Update()
	{
	}
}
