/*
 * Wraps Easy Mobile advertising. Interstitials are shown after an optional delay, and only when
 * one is ready. Rewarded videos can be checked and played. When a rewarded ad completes, a message
 * is forwarded to _GetRewardOBJ so that object can grant the reward.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;

public class AdsNetwork : MonoBehaviour {
	public	GameObject	_GetRewardOBJ;

	private	const	string	_MSGOnSuccesReward	=	"WatchRewardSuccess";

	// Use this for initialization
	void Start () {
		Advertising.RewardedAdCompleted	+=	WatchedVideoRewarded;
	}

	void OnDestroy () {
		Advertising.RewardedAdCompleted	-=	WatchedVideoRewarded;
	}

	public void	callShowAd(float del = 0f)
	{
		StartCoroutine (RunShowAd (del));	
	}

	IEnumerator	RunShowAd(float dl)
	{
		yield return	new	WaitForSeconds (dl);
		if (Advertising.IsInterstitialAdReady ()) {
			Advertising.ShowInterstitialAd();
		}
	}

	public	bool	CheckRewardVideo()
	{
		return	(Advertising.IsRewardedAdReady ());
	}

	public	void	PlayRewardVideo()
	{
		if(Advertising.IsRewardedAdReady())
		{
			Advertising.ShowRewardedAd();

		}
	}

	private void WatchedVideoRewarded(RewardedAdNetwork network, AdPlacement location)
	{
		
		if(_GetRewardOBJ!=null)
		{
			// With RequireReceiver, Unity logs an error if no component on _GetRewardOBJ has a
			// WatchRewardSuccess method.
			_GetRewardOBJ.SendMessage(_MSGOnSuccesReward,SendMessageOptions.RequireReceiver);
		}
			                                                               

	}
}
