using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

/// <summary>
/// Ad helper for AdMob, Heyzap and Unity Ads; one instance is kept across scene loads.
/// </summary>
public class AdsManager : MonoBehaviour
{
	private static AdsManager _instance;

	//AdmobSetup
	private InterstitialAd interstitial;
	private string admobInterstitialID;
	private BannerView bannerView;
	public static bool BannerAtTop;
	private bool showAdmobInsterstitial;
	public string app_appid;
	private string admobRewardedVideoID;
	private RewardBasedVideoAd rewardBasedVideo;
	private string rewardedVideoID;
	private bool rewardHandlersRegistered;

	//UnityAds 
	private string zoneId = "rewardedVideoZone";
	static System.Action<ShowResult> bk;




	public static AdsManager Instance
	{
		get
		{
			// The lazy lookup serves callers that run before Awake and needs an AdsManager present
			// in a loaded scene.
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType<AdsManager>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}
	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			// Copies that come from reloading a scene are removed, so only the first instance
			// survives.
			if (this != _instance)
				Destroy(this.gameObject);
		}
	}


	public void RequestRewardBasedVideo(string rewardID)
	{
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		MobileAds.Initialize(app_appid);

		// Kept so the not-ready path and the close handler reload the same unit.
		admobRewardedVideoID = rewardID;

		this.rewardBasedVideo.LoadAd(createAdRequest(), rewardID);

		// RewardBasedVideoAd is a singleton, so handlers should only be registered once.
		if (rewardHandlersRegistered)
		{
			return;
		}
		rewardHandlersRegistered = true;

		this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;

		// Called when an ad request failed to load.
		this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;

		// Called when an ad is shown.
		this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;

		// Called when the ad starts to play.
		this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;

		// Called when the user should be rewarded for watching a video.
		this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;

		// Called when the ad is closed.
		this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;

		// Called when the ad click caused the user to leave the application.
		this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
	}

	// Returns a plain ad request.
	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder()
				.Build();
	}

	public void ShowRewardBasedVideo()
	{

		if (this.rewardBasedVideo.IsLoaded())
		{
			this.rewardBasedVideo.Show();
		}
		else
		{
			// When no ad is loaded, this only starts a load and shows nothing; the caller has to
			// try again later.
			RequestRewardBasedVideo(admobRewardedVideoID);
			MonoBehaviour.print("Reward based video ad is not ready yet.");
		}
	}

	public  void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
	{
		Debug.Log("HandleRewardBasedVideoLoaded event received.");
	}

	public  void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
	}

	public  void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
	{
		Debug.Log("HandleRewardBasedVideoOpened event received");
	}

	public  void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
	{
		Debug.Log("HandleRewardBasedVideoStarted event received");
	}

	public  void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
		Debug.Log("HandleRewardBasedVideoClosed event received");
		// Reloading on close keeps an ad ready for the next show.
		RequestRewardBasedVideo(admobRewardedVideoID);
	}

	public  void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		Debug.Log("HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);
		// Writes GiveReward = "True", the flag MainMenuManager reads, and Save flushes it so the
		// flag survives an immediate quit.
		PlayerPrefs.SetString("GiveReward", "True");
		PlayerPrefs.Save();
	}

	public  void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
	{
		MonoBehaviour.print(
				"HandleRewardBasedVideoLeftApplication event received");
	}

	/////end Admob


	public void initAdmobBanner(string admobID)
	{
		bannerView =
			new BannerView(admobID, AdSize.Banner, BannerAtTop ? AdPosition.Top : AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder()
				.Build();


		bannerView.LoadAd(request);
		// The banner loads hidden and only appears through showBanner. BannerAtTop is read only
		// here, so changing it takes a new initAdmobBanner.
		hideBanner();
	}

	public void showBanner()
	{
		bannerView.Show();
	}

	public void hideBanner()
	{
		bannerView.Hide();
	}

	public void initAdmobInterstitial(string interstitialID)
	{
		// Kept so the close handler can make a new ad for the same unit.
		admobInterstitialID = interstitialID;

		interstitial = new InterstitialAd(interstitialID);
		AdRequest request = new AdRequest.Builder()
				.Build();

		interstitial.LoadAd(request);
		// This handles a deferred show: ShowInterstitail sets the flag when no ad is loaded, and
		// this handler shows the ad once loading completes. The flag is cleared first, so the ad
		// is shown only once.
		interstitial.OnAdLoaded += ((object sender, System.EventArgs args) =>
		{
			if (showAdmobInsterstitial)
			{
				showAdmobInsterstitial = false;
				interstitial.Show();
			}
		});

		interstitial.OnAdClosed += interstitialADClosed;
	}

	public void interstitialADClosed(object sender, System.EventArgs args)
	{
		interstitial.Destroy();
		//When AD is closed, a destroyed ad can't load again, so a new one is made and loaded.
		initAdmobInterstitial(admobInterstitialID);
	}

	public void ShowInterstitail()
	{
		//if interstitial advertisement is loaded then displays it.
		if (!interstitial.IsLoaded())
		{
			showAdmobInsterstitial = true;
			AdRequest request = new AdRequest.Builder()
					.Build();
			interstitial.LoadAd(request);
		}
		else
		{
			interstitial.Show();
		}

	}

	public void HideAdmobInterstitial()
	{
		// Cancels a pending deferred show; an ad already on screen is not closed.
		showAdmobInsterstitial = false;
	}

	public void initHeyzap(string heyzapID)
	{
		Heyzap.HeyzapAds.Start(heyzapID, Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
		Heyzap.HZInterstitialAd.Fetch();
	}

	public void showHeyzap()
	{
		if (Heyzap.HZInterstitialAd.IsAvailable())
		{
			Heyzap.HZInterstitialAd.Show();
		}
		// Fetch runs whether or not an ad was shown, so the next call can find a fresh one.
		Heyzap.HZInterstitialAd.Fetch();
	}

	public void LoadingAD()
	{
		ShowInterstitail();

	}

	void OnApplicationQuit()
	{
		interstitial.Destroy();
		bannerView.Destroy();
	}





	//Unity Adds

	public void InitUnityadd(string _unityid)
	{
		// The guard makes repeated calls harmless.
		if (!UnityEngine.Advertisements.Advertisement.isInitialized)
		{
			UnityEngine.Advertisements.Advertisement.Initialize(_unityid);
		}
	}

	public void ShowRewardedUnityADS()
	{

		if (UnityEngine.Advertisements.Advertisement.IsReady())
		{
			UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", new UnityEngine.Advertisements.ShowOptions()
			{
				resultCallback = result =>
				{
					Debug.Log(result.ToString());
					if (result == ShowResult.Finished)
					{
						Debug.Log("Watched full Video . Result was :: " + result);
						// The same GiveReward = "True" flag as the AdMob handler writes.
						PlayerPrefs.SetString("GiveReward", "True");
						PlayerPrefs.Save();
					}
					else
					{
						Debug.Log("No award given. Result was :: " + result);
					}
				}
			});
		}
		else
		{
			Debug.Log("UnityAD Failed to Fetch");
		}
	}

	public void ShowUnityRewardedAd()
	{
		if (UnityEngine.Advertisements.Advertisement.IsReady())
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;

			UnityEngine.Advertisements.Advertisement.Show(zoneId, options);
		}
	}

	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				{
					break;
				}
			case ShowResult.Skipped:
				{
					break;
				}
			case ShowResult.Failed:
				{
					break;
				}
		}
	}

	public void showUnityAd()
	{
		if (UnityEngine.Advertisements.Advertisement.IsReady())
		{
			UnityEngine.Advertisements.Advertisement.Show();
		}
	}




}
