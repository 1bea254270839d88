/*
 * Acts as a splash step. Start keeps the screen awake, caps the frame rate at 60 and starts
 * loading the target scene in the background, with activation held unless _autoSceneActivation is
 * set. It also sets up each ad service through AdsManager. After _loadingInterval seconds,
 * SwitchScene lets the loaded scene activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class SplashLoader : MonoBehaviour
{
	[SerializeField, Header ("Game Loading Settings")]
	private float _loadingInterval = 5f;
	[SerializeField]
	private string _sceneNameToLoad = "MainMenu";
	[SerializeField]
	private bool _autoSceneActivation;
	[SerializeField, Header ("Ads Settings")]
	private string _admobBannerID;
	[SerializeField]
	private string _admobInterstitialID;
	[SerializeField]
	private string _admobRewardedVideoID;
	[SerializeField]
	private string _heyzapID;
	[SerializeField]
	private string _unityAdsID;

	private AsyncOperation _mainMenuLoader;

	// Use this for initialization
	void Start () 
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;
		// StartCoroutine runs loadScene up to its first yield right away, so _mainMenuLoader is
		// set before SwitchScene can use it.
		StartCoroutine ("loadScene");
		loadGameAdds ();
	}
	
	IEnumerator loadScene () 
	{
		_mainMenuLoader = SceneManager.LoadSceneAsync (_sceneNameToLoad);
		_mainMenuLoader.allowSceneActivation = _autoSceneActivation;
		yield return null;
	}

	private void loadGameAdds()
	{
		AdsManager.Instance.initAdmobBanner (_admobBannerID);
		AdsManager.Instance.initAdmobInterstitial (_admobInterstitialID);
		AdsManager.Instance.RequestRewardBasedVideo (_admobRewardedVideoID);
		AdsManager.Instance.initHeyzap (_heyzapID);
		AdsManager.Instance.InitUnityadd (_unityAdsID);
		Invoke("SwitchScene", _loadingInterval);
	}

	private void SwitchScene()
	{
		_mainMenuLoader.allowSceneActivation = true;
	}
}
