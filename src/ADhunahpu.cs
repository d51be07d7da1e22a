using UnityEngine;
using AppodealAds.Unity.Api;

/// <summary>
/// Ads between stages: Flag asks for an interstitial at each stage end unless its nOaD is set.
/// </summary>
public class ADhunahpu : MonoBehaviour
{
	public void ShowInterstitial()
	{
		Appodeal.show(Appodeal.INTERSTITIAL);
	}
}
