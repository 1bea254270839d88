using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

/// <summary>
/// Button entry points. Most forward to AdsManager.Instance, but the AdMob rewarded video is driven
/// here with this class's own unit ID.
/// </summary>
public class CallAds : MonoBehaviour
{
	private RewardBasedVideoAd rewardBasedVideo;
	public string admobRewardedVideoID = "ca-app-pub-3940256099942544/5224354917";
	private string rewardedVideoID;
	public Text Delme;
	// Use this for initialization
	void Start()
	{
		// RewardBasedVideoAd.Instance is shared with AdsManager, so when both register, both sets
		// of handlers run for each event.
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
		// Called when an ad request failed to load.
		rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
		// Called when an ad is shown.
		rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
		// Called when the ad starts to play.
		rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
		// Called when the user should be rewarded for watching a video.
		rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
		// Called when the ad is closed.
		rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
		// Called when the ad click caused the user to leave the application.
		rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

		// Loading starts at Start so an ad may already be ready when RewardedVideo is pressed.
		RequestRewardBasedVideo();



	}

	// The handlers are taken off the shared ad when this object goes, so none runs on a destroyed one.
	void OnDestroy()
	{
		rewardBasedVideo.OnAdLoaded -= this.HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad -= this.HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening -= this.HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted -= this.HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed -= this.HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication -= this.HandleRewardBasedVideoLeftApplication;
	}

	// Update is called once per frame
	void Update()
	{

	}


	public void ShowIntersti()
	{
		AdsManager.Instance.ShowInterstitail();
	}

	public void ShowBanner()
	{
		AdsManager.Instance.showBanner();
	}

	public void HideBanner()
	{
		AdsManager.Instance.hideBanner();
	}


	public void RewardedVideo()
	{
		ShowRewardBasedVideo();
	}

	public void UnityInterstitial()
	{
		AdsManager.Instance.showUnityAd();
	}

	public void ShowUnityRewardedVideoAd()
	{
		AdsManager.Instance.ShowUnityRewardedAd();
	}




	public void RequestRewardBasedVideo()
	{
		this.rewardBasedVideo.LoadAd(createAdRequest(), admobRewardedVideoID);
	}

	// Returns a plain ad request.
	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder()
				.Build();
	}

	public void ShowRewardBasedVideo()
	{
		// If no ad is loaded, nothing happens. This class does not reload after close, so it gives
		// one show per load unless RequestRewardBasedVideo is called again.
		if (this.rewardBasedVideo.IsLoaded())
		{
			this.rewardBasedVideo.Show();
		}
	}

	public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print(
				"HandleRewardBasedVideoFailedToLoad event received with message: "
										 + args.Message);
	}

	public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
	}

	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoClosed event received");

	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		// Delme must be assigned. Here the reward only updates this text; no PlayerPrefs flag is
		// stored.
		Delme.text = "Successful";
		string type = args.Type;
		double amount = args.Amount;
		MonoBehaviour.print(
				"HandleRewardBasedVideoRewarded event received for "
										+ amount.ToString() + " " + type);


	}

	public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
	{
		MonoBehaviour.print(
				"HandleRewardBasedVideoLeftApplication event received");
	}

}
