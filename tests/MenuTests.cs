/*
 * Drives the splash and main-menu scenes: audio toggles, the quit dialog, the level map, the store
 * with its coin and video-ad purchases, outside links and the ads manager. Purchases and
 * selections are read back through IOStream and PlayerPrefs, and some tests then load a level to
 * see them take effect in play. Ad providers are observed only through log lines and private
 * flags, and setting such a flag with the reflection helper makes an ad count as ready.
 */
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MusicAndSoundFlipTheirPrefsSnapshotAndIconsAndAreKeptForTheNextStart()
	{
		Menu();
		// Turning music off stores 0, switches the mixer to Music_Mute and swaps the button to its
		// off icon.
		Do("call MainMenu OnMusic");
		Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
		Assert.Equal("Music_Mute", AudioMixerSnapshot.current.name);
		Assert.Equal("music_off_icon", Get<UIButton>("Music").normalSprite);
		// Sound off with music off gives Mute; turning music back on leaves only sound muted,
		// which is Sound_Mute.
		Do("call MainMenu OnSound");
		Assert.Equal("Mute", AudioMixerSnapshot.current.name);
		Do("call MainMenu OnMusic");
		Assert.Equal("Sound_Mute", AudioMixerSnapshot.current.name);
		// Saving prefs to a file, resetting the host and loading that file again simulates a fresh
		// start, and the menu rebuilds its snapshot and icons from the stored prefs.
		string file = Path.GetTempFileName();
		Host.PrefsFile = file;
		PlayerPrefs.Save();
		Host.Reset();
		PlayerPrefs.Load(file);
		Menu();
		Assert.Equal("Sound_Mute", AudioMixerSnapshot.current.name);
		Assert.Equal("music_on_icon", Get<UISprite>("Music").spriteName);
		Assert.Equal("sound_off_icon", Get<UISprite>("Sound").spriteName);
	}

	/// <summary>
	/// Each pair of Music and Sound prefs maps to one of four mixer snapshots, with 1 meaning on.
	/// </summary>
	[Theory]
	[InlineData(1, 1, "Normal")]
	[InlineData(0, 1, "Music_Mute")]
	[InlineData(1, 0, "Sound_Mute")]
	[InlineData(0, 0, "Mute")]
	public void ALevelPicksTheSnapshotForTheAudioPrefs(int music, int sound, string snapshot)
	{
		PlayerPrefs.SetInt("Music", music);
		PlayerPrefs.SetInt("Sound", sound);
		Level();
		Assert.Equal(snapshot, AudioMixerSnapshot.current.name);
	}

	[Fact]
	public void EscapeOpensTheQuitDialogOnlyOnTheMainPage()
	{
		// Scene 0 needs just over five seconds before it hands over to the main menu, where Escape
		// is tested.
		Host.LoadScene(0);
		Host.Run(5.2f);
		int before = Host.Log.Count;
		Do("key Escape");
		Assert.True(Shown("QuitDialog"));
		Assert.False(Shown("IdlePopup"));
		// Opening the quit dialog also fetches an interstitial; only log lines written after the
		// key press count.
		Assert.Contains(Host.Log.Skip(before), l => l.Contains("[Heyzap] interstitial fetch"));
		Do("call MainMenu OnQuitNo");
		Assert.False(Shown("QuitDialog"));
		Assert.True(Shown("IdlePopup"));
		// With the store open, Escape leaves the quit dialog closed, since the store is not the
		// main page.
		Do("call MainMenu OnOpenStore", "key Escape");
		Assert.False(Shown("QuitDialog"));
		// Quitting takes effect on a later frame, hence the wait.
		Do("call MainMenu OnQuitYes", "wait 0.1");
		Assert.True(Host.Quit);
	}

	[Fact]
	public void TheMapMarksClearedLevelsAndATapOnTheUnlockedOneShowsItsMission()
	{
		// With level 3 unlocked, level 2 shows as cleared and cannot be tapped, 3 is a live marker
		// and 4 is hidden.
		PlayerPrefs.SetInt("Unlocked Level", 3);
		Menu();
		Do("call MainMenu OnPlay", "wait 1");
		Assert.True(Shown("LevelCamera"));
		Assert.False(Shown("MainBG"));
		Assert.True(Shown("Level Selection Back"));
		Assert.Equal("Level Cleared", Get<SpriteRenderer>("2").sprite.name);
		Assert.False(Get<BoxCollider>("2").enabled);
		Assert.Equal("Level Marker", Get<SpriteRenderer>("3").sprite.name);
		Assert.True(Get<BoxCollider>("3").enabled);
		Assert.False(Shown("4"));
		// The map camera starts over the left side of the map, with x below −5.
		Assert.True(Obj("LevelCamera").transform.position.x < -5f);
		// Tapping cleared level 2 opens nothing; tapping 3 shows its mission text and stores 3 as
		// the level to load.
		Do("click 2");
		Assert.False(Shown("MissionDialog"));
		Do("click 3");
		Assert.True(Shown("MissionDialog"));
		Assert.Equal("Stop the convoy's escorts.", Text("Objective"));
		Assert.Equal(3, PlayerPrefs.GetInt("Current Level"));
		Do("call MainMenu OnLevelSelectionBack");
		Assert.True(Shown("MainBG"));
		Assert.False(Shown("LevelCamera"));
		Do("call MainMenu OnLoadLevel", "wait 0.05");
		Assert.Equal(2, Host.Scene);
	}

	[Fact]
	public void DraggingMovesTheMapCameraWhichEasesBackFromOutsideItsCircle()
	{
		Menu();
		Do("call MainMenu OnPlay", "wait 3");
		Transform camera = Obj("LevelCamera").transform;
		float before = camera.position.x;
		// Dragging 100 pixels down moves the camera more than 2 units toward +x.
		Do("touch Began 640 360", "touch Moved 640 360 0 -100", "touch Ended 640 360", "wait 2");
		Assert.True(camera.position.x > before + 2f);
		// Placed well outside its allowed circle, the camera eases back: after a second it has
		// moved in from 30, but not past 25.
		camera.position = new Vector3(30f, 20f, 0f);
		Do("wait 1");
		Assert.InRange(camera.position.x, 25f, 29.9f);
	}

	[Fact]
	public void TheStoreShowsEachItemWithItsPriceAndRunsItsHintsUntilTheFirstBuy()
	{
		Menu();
		Do("call MainMenu OnOpenStore");
		// The first weapon costs nothing and is already selected, so Buy is hidden and only Next
		// can be used.
		Assert.Equal("Hunter Rifle", Text("Item Name"));
		Assert.Equal("0", Text("Item Price"));
		Assert.Equal("Coin Bar", Get<UISprite>("Price Icon").spriteName);
		Assert.Equal("Sniper rifle with a 5-round magazine.", Text("Item Description"));
		Assert.True(Shown("Selected") && !Shown("Buy") && Shown("Next") && !Shown("Previous"));
		// The counts before any purchase: no bullets, 10000 coins and 5 kits.
		Assert.Equal(new[] { "0", "10000", "5" }, new[] { Text("Bullets Count"), Text("Coins Count"), Text("Medics Count") });
		// Hints run while the store demo is unfinished, and the Play button stays hidden until it
		// ends.
		Assert.True(Shown("Wall") && Shown("Next Hint") && Shown("Hint"));
		Assert.False(Shown("Play Button"));
		Do("call MainMenu OnNavigationNext");
		Assert.Equal("Marksman Rifle", Text("Item Name"));
		Assert.Equal("2500", Text("Item Price"));
		// Stepping to the next item shows its model and clears the Next hint.
		Assert.True(Shown("Buy") && Shown("Previous") && Shown("Marksman Rifle Model") && !Shown("Hunter Rifle Model"));
		Assert.False(Shown("Next Hint"));
		Do("call MainMenu OnNavigationPrevious");
		Assert.Equal("Hunter Rifle", Text("Item Name"));
		// The coins tab lists packs priced in dollars: the coin icon is dropped and the Price
		// group is hidden.
		Do("call MainMenu NavigationManager Coins");
		Assert.Equal("1000 Coins", Text("Item Name"));
		Assert.Equal("0$", Text("Item Price"));
		Assert.Equal("Price Icon", Get<UISprite>("Price Icon").spriteName);
		Assert.False(Shown("Price"));
		// The active tab shows itself through its first child.
		Assert.True(Obj("Coins").transform.GetChild(0).gameObject.activeSelf);
		Assert.False(Obj("Weapons").transform.GetChild(0).gameObject.activeSelf);
		// Buying bullets finishes the demo, which stores 1 under Store Demo and shows the Play
		// button.
		Do("call MainMenu No_Func", "call MainMenu NavigationManager Bullets", "call MainMenu Buy");
		Assert.Equal(1, PlayerPrefs.GetInt("Store Demo"));
		Assert.True(Shown("Play Button"));
	}

	[Fact]
	public void BuyingWithCoinsAddsTheItemAndTheEquippedWeaponAndArmorGoIntoPlay()
	{
		Menu();
		Do("call MainMenu OnOpenStore", "call MainMenu OnNavigationNext", "call MainMenu Buy");
		// The Marksman Rifle costs 2500 of the 10000 coins; buying it does not equip it, so the
		// selected gun stays 0.
		Assert.Equal("7500", Text("Coins Count"));
		Assert.True(Shown("Purchased") && !Shown("Buy"));
		Assert.True(IOStream.isItemPurchased(StoreContentType.WEAPONS, 1));
		Assert.Equal(0, IOStream.getGunSelected());
		// Leaving the rifle and coming back turns its Buy button into Equip.
		Do("call MainMenu OnNavigationPrevious", "call MainMenu OnNavigationNext");
		Assert.True(Shown("Equip"));
		// The bullets tab offers Buy and no Equip.
		Do("call MainMenu NavigationManager Bullets");
		Assert.True(Shown("Buy") && !Shown("Equip"));
		Do("call MainMenu NavigationManager Weapons", "call MainMenu OnNavigationNext", "call MainMenu equipItem");
		Assert.True(Shown("Selected"));
		Assert.Equal(1, IOStream.getGunSelected());
		// Armor, 20 bullets and 5 more kits cost 3800 together, leaving 3700 of the 7500.
		Do("call MainMenu NavigationManager Armor", "call MainMenu Buy", "call MainMenu equipItem");
		Do("call MainMenu NavigationManager Bullets", "call MainMenu Buy");
		Assert.True(Shown("Selected"));
		Do("call MainMenu NavigationManager Health Pack", "call MainMenu Buy");
		Assert.Equal(new[] { "20", "3700", "10" }, new[] { Text("Bullets Count"), Text("Coins Count"), Text("Medics Count") });
		// In play the equipped rifle and armor appear, the reserve is 10 + 20 = 30 and the kit
		// count is 10.
		Level();
		Assert.True(Shown("Marksman Rifle"));
		Assert.False(Shown("Hunter Rifle"));
		Assert.True(Shown("Armor Panel"));
		Assert.Equal("5/30", Text("Ammo"));
		Assert.Equal("010", Text("Medic Kits"));
	}

	[Fact]
	public void WithoutEnoughCoinsBuyOpensTheCoinsTabAndTakesNothing()
	{
		// 2499 is one coin short of the rifle's 2500, so Buy opens the coins tab instead.
		PlayerPrefs.SetInt("COINS", 2499);
		Menu();
		Do("call MainMenu OnOpenStore", "call MainMenu OnNavigationNext", "call MainMenu Buy");
		Assert.False(IOStream.isItemPurchased(StoreContentType.WEAPONS, 1));
		Assert.Equal(2499, IOStream.getAvailableGoldCoins());
		Assert.Equal("1000 Coins", Text("Item Name"));
	}

	[Fact]
	public void ACoinPackIsPaidByAWatchedVideoAndNoneWithoutOne()
	{
		// The second coin pack is paid by a watched video, so Buy swaps the store for the video
		// popup.
		Menu();
		Do("call MainMenu OnOpenStore", "call MainMenu NavigationManager Coins", "call MainMenu OnNavigationNext", "call MainMenu Buy");
		Assert.True(Shown("WatchVideoPopup"));
		Assert.False(Shown("Store"));
		// With no ad ready, Yes only logs the failure.
		Do("call MainMenu Yes_Func", "wait 0.1");
		Assert.True(Logged("UnityAD Failed to Fetch"));
		Assert.Equal(10000, IOStream.getAvailableGoldCoins());
		// Marking the ad ready through its private static field lets the same Yes pay 5000 coins,
		// return to the store and set GiveReward back to false.
		Private(typeof(Advertisement), "ready", true);
		Do("call MainMenu Yes_Func", "wait 0.1");
		Assert.Equal(15000, IOStream.getAvailableGoldCoins());
		Assert.True(Shown("Store") && Shown("Purchased") && !Shown("WatchVideoPopup"));
		Assert.Equal("false", PlayerPrefs.GetString("GiveReward"));
	}

	[Fact]
	public void InTheEditorYesRewardsAtOnceAndNoClosesThePopup()
	{
		// In the editor No just closes the popup, and Yes pays the first pack's 1000 coins without
		// any ad.
		Application.isEditor = true;
		Menu();
		Do("call MainMenu OnOpenStore", "call MainMenu NavigationManager Coins", "call MainMenu Buy", "call MainMenu No_Func");
		Assert.False(Shown("WatchVideoPopup"));
		Assert.True(Shown("Store"));
		Do("call MainMenu Buy", "call MainMenu Yes_Func", "wait 0.1");
		Assert.Equal(11000, IOStream.getAvailableGoldCoins());
	}

	[Fact]
	public void LinksOpenTheirAddressesSocialButtonsOnlyOnAndroidAndShareHandsTheLinkOn()
	{
		// Each link is logged as an opened address, and share passes on the game's title with its
		// store link.
		Menu();
		Do("call MainMenu OnRateUs", "call MainMenu OnFacebook", "call MainMenu OnMoreGames", "call MainMenu OpenURL https://example.com/news",
			"call MainMenu g_plusBtn_Click", "call MainMenu TwitterBtn_Click", "call MainMenu OnShare");
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID", Host.Log);
		Assert.Contains("Open URL: https://www.facebook.com/YOUR_PAGE", Host.Log);
		Assert.Contains("Open URL: https://play.google.com/store/apps/developer?id=YOUR_DEVELOPER", Host.Log);
		Assert.Contains("Open URL: https://example.com/news", Host.Log);
		Assert.Contains("Share: Call Of Sniper https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID", Host.Log);
		// Off Android the two social buttons open nothing.
		Assert.False(Logged("plus.google.com") || Logged("twitter.com"));
		Application.platform = RuntimePlatform.Android;
		Do("call MainMenu g_plusBtn_Click", "call MainMenu TwitterBtn_Click");
		Assert.True(Logged("Open URL: https://plus.google.com/share") && Logged("Open URL: http://twitter.com/share"));
	}

	[Fact]
	public void DialogsOpenAndCloseAndClosingOneBringsBackTheIdlePopup()
	{
		Menu();
		// Opening a dialog hides the idle popup, and closing it brings the popup back.
		Do("call MainMenu OnOpenStore", "call MainMenu OnOpenDialog SettingsDialog");
		Assert.True(Shown("SettingsDialog"));
		Assert.False(Shown("IdlePopup"));
		Do("call MainMenu OnCloseDialog SettingsDialog");
		Assert.False(Shown("SettingsDialog"));
		Assert.True(Shown("IdlePopup"));
		Do("call MainMenu OpenQuietly QuitDialog");
		Assert.True(Shown("QuitDialog"));
		Do("call MainMenu CloseQuietly QuitDialog");
		Assert.False(Shown("QuitDialog"));
	}

	[Fact]
	public void OneAdsManagerServesEveryAdAndAWatchedRewardPaysTheChosenPack()
	{
		// Starting from the splash lets it create the ads manager that is later found in the menu
		// and the level.
		Host.LoadScene(0);
		Host.Run(5.2f);
		AdsManager ads = AdsManager.Instance;
		Assert.Single(Object.FindObjectsOfType<AdsManager>());
		// The CallAds buttons reach that one manager; the latest log line is the banner's.
		Do("call CallAds ShowBanner");
		Assert.Equal("[AdMob] banner shown", Host.Log[^1]);
		Do("call CallAds HideBanner");
		Assert.Equal("[AdMob] banner hidden", Host.Log[^1]);
		// Showing an interstitial only raises a private flag, which hiding clears.
		Do("call CallAds ShowIntersti");
		Assert.True((bool)Private(ads, "showAdmobInsterstitial"));
		Do("call Ads HideAdmobInterstitial");
		Assert.False((bool)Private(ads, "showAdmobInsterstitial"));
		// Unity ads show nothing while not ready, and the rewarded video reports that it is not
		// loaded.
		Do("call CallAds UnityInterstitial", "call CallAds ShowUnityRewardedVideoAd", "call Ads ShowRewardBasedVideo");
		Assert.False(Logged("[UnityAds] show"));
		Assert.True(Logged("Reward based video ad is not ready yet."));
		// Opening the coins tab picks the first pack; once the video counts as loaded, the reward
		// is flagged True and 1000 coins are paid 0.1 seconds later.
		Do("call MainMenu OnOpenStore", "call MainMenu NavigationManager Coins", "call MainMenu Buy");
		Private(RewardBasedVideoAd.Instance, "loaded", true);
		Do("call CallAds RewardedVideo");
		Assert.Equal("Successful", Get<Text>("CallAdsText").text);
		Assert.Equal("True", PlayerPrefs.GetString("GiveReward"));
		Do("wait 0.1");
		Assert.Equal(11000, IOStream.getAvailableGoldCoins());
		int before = Host.Log.Count;
		Menu();
		// Loading the menu again logs the rewarded video's failed-load handler twice.
		Assert.Equal(2, Host.Log.Skip(before).Count(l => l.StartsWith("HandleRewardBasedVideoFailedToLoad")));
		Level();
		// The same manager carries into the level, with no second copy.
		Assert.Same(ads, AdsManager.Instance);
		Assert.Single(Object.FindObjectsOfType<AdsManager>());
		Do("call GameManager OnPause");
		// Quitting destroys the interstitial and the banner on the next frame.
		Application.Quit();
		Host.Frame();
		Assert.True(Logged("[AdMob] interstitial destroyed") && Logged("[AdMob] banner destroyed"));
	}
}
