using UnityEngine;
using UnityEngine.UI;
using static Make;

/// <summary>
/// Builds the Splash (0) and MainMenu (1) scenes as Unity's scene files would hold them.
/// </summary>
public static partial class Scenes
{
	public const string AdmobApp = "ca-app-pub-3940256099942544~3347511713";

	public static void Register()
	{
		Host.RegisterScene(0, "Splash", Splash);
		Host.RegisterScene(1, "MainMenu", MainMenu);
		Host.RegisterScene(2, "Gameplay", Gameplay);
	}

	public static void Splash()
	{
		Add<SplashLoader>(Obj("SplashLoader"), "_loadingInterval", 5f, "_sceneNameToLoad", "MainMenu",
			"_admobBannerID", "ca-app-pub-3940256099942544/6300978111", "_admobInterstitialID", "ca-app-pub-3940256099942544/1033173712",
			"_admobRewardedVideoID", "ca-app-pub-3940256099942544/5224354917", "_heyzapID", "YOUR_HEYZAP_ID", "_unityAdsID", "YOUR_UNITY_GAME_ID");
		GameObject intro = Obj("Intro");
		Add<AudioSource>(intro, "clip", Clip("Intro Theme", 6f));
		Icon("Background", intro, "Splash Background");
		UISprite logo = Icon("Logo", intro, "Game Logo", false);
		GameObject tap = Label("Tap To Continue", intro, "Tap to continue", false).gameObject;
		TweenAlpha fade = Tween(Icon("Fade", intro, "Black").gameObject, 1f);
		Add<AudioPlayer>(intro, "_objectsToEnable", new[] { logo.gameObject, tap }, "_animation", Tween(logo.gameObject, 1f), "_fadeIn", fade,
			"_audioPlayerTimeLength", 0.5f, "_enableTimeLength", 1.5f, "_fadeInPlayTime", 3f);
		Add<AdsManager>(Obj("Ads"), "app_appid", AdmobApp);
	}

	static LocalItem Item(string name, GameObject store, StoreContentType type, int index, int price, PurchaseType purchase, ItemType use, int count, bool next, string text)
	{
		return Set(new LocalItem(), "_itemDisplayName", name, "_modelReference", Obj(name + " Model", store, active: false), "_itemType", type,
			"_itemPurchaseCurrency", Currency.COINS, "_itemPurchaseType", purchase, "_itemUseType", use, "_itemIndex", index, "_itemPrice", price,
			"_purchaseResultCount", count, "_itemDescription", text, "isNextAvailable", next, "isPrevAvailable", index > 0);
	}

	public static void MainMenu()
	{
		GameObject root = Obj("UI Root");
		Camera ui = Add<Camera>(Obj("UICamera", root, new Vector3(0f, -100f, 0f)));
		GameObject main = Obj("MainBG", root);
		TweenAlpha mainBG = Tween(main, 0.5f);
		Label("Title", main, "Sniper: Main Menu");
		GameObject tapNotification = Label("Tap Notification", main, "Tap a level to play").gameObject;
		UISprite music = Icon("Music", main, "music_on_icon");
		UISprite sound = Icon("Sound", main, "sound_on_icon");
		Add<UIButton>(music.gameObject);
		Add<UIButton>(sound.gameObject);
		GameObject removeAds = Label("Remove Ads", main, "Remove Ads").gameObject;
		GameObject idle = Label("IdlePopup", root, "Play now!").gameObject;
		GameObject quit = Obj("QuitDialog", root, active: false);
		Label("Question", quit, "Do you want to quit?");
		GameObject settings = Obj("SettingsDialog", root, active: false);
		GameObject watch = Obj("WatchVideoPopup", root, active: false);
		Label("Question", watch, "Watch a video to get the coins?");
		GameObject loading = Label("Loading", root, "Loading...", false).gameObject;

		// The store.
		GameObject store = Obj("Store", root, active: false);
		GameObject header = Obj("Header", store);
		GameObject price = Obj("Price", store);
		var references = Set(new GameStore(), "_currentBullets", Label("Bullets Count", header), "_currentMedics", Label("Medics Count", header),
			"_currentCoins", Label("Coins Count", header), "_currentItemPrice", Label("Item Price", price), "_purchaseTypeIcon", Icon("Price Icon", price, ""),
			"_topLabel", Label("Item Name", store), "_productDescriptionLabel", Label("Item Description", store),
			"_buyButton", Label("Buy", store, "Buy").gameObject, "_previousNavigation", Label("Previous", store, "<").gameObject,
			"_nextNavigation", Label("Next", store, ">").gameObject);
		GameObject[] tabs = new GameObject[5];
		string[] tabNames = { "Weapons", "Armor", "Health Pack", "Bullets", "Coins" };
		for (int i = 0; i < 5; i++)
		{
			tabs[i] = Label(tabNames[i], store, tabNames[i]).gameObject;
			Icon("Highlight", tabs[i], "Tab Highlight", false);
		}
		GameObject hint = Icon("Hint", store, "Hand Pointer", false).gameObject;
		LocalItem[] weaponItems = new LocalItem[5];
		for (int i = 0; i < 5; i++)
			weaponItems[i] = Item(Weapons[i], store, StoreContentType.WEAPONS, i, i * 2500, PurchaseType.ONE_TIME, ItemType.NON_CONSUMEABLE, 0, i < 4,
				"Sniper rifle with a " + (5 + i) + "-round magazine.");
		RemoteItem[] coinPacks = new RemoteItem[2];
		int[] packs = { 1000, 5000 };
		for (int i = 0; i < 2; i++)
			coinPacks[i] = Set(new RemoteItem(), "_itemDisplayName", packs[i] + " Coins", "_modelReference", Obj(packs[i] + " Coins Model", store, active: false),
				"_itemType", StoreContentType.COINS, "_itemPurchaseCurrency", Currency.DOLLARS, "_itemPurchaseType", PurchaseType.INFINITE,
				"_itemUseType", ItemType.CONSUMEABLE, "_itemIndex", i, "_itemPrice", 0, "_purchaseResultCount", packs[i],
				"_itemDescription", "Watch a video to get " + packs[i] + " coins.", "_itemInappKey", "coins_" + packs[i], "isNextAvailable", i == 0, "isPrevAvailable", i == 1);

		// The level map.
		GameObject levelCamera = Obj("LevelCamera", null, new Vector3(0f, 20f, 0f), false);
		levelCamera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		Add<CameraDragging>(levelCamera, "_dragDamping", 2f, "_calculationCentralPosition", new Vector3(0f, 20f, 0f), "_circleRadius", 20f, "_touchSenstivity", 0.05f);
		Camera mapCamera = Add<Camera>(levelCamera);
		Sprite uncleared = new Sprite("Level Marker"), cleared = new Sprite("Level Cleared");
		GameObject[] levels = new GameObject[10];
		LevelDetails[] details = new LevelDetails[10];
		string[] objectives = { "Take out the two guards at the gate.", "Clear the rooftop snipers.", "Stop the convoy's escorts.",
			"Cover the rescue team at the harbour.", "Eliminate the patrol in the valley.", "Silence the watchtower guards.",
			"Protect the hostage in the village.", "Neutralise the bridge sentries.", "Take down the arms dealers.", "Finish the commander and his guard." };
		for (int i = 0; i < 10; i++)
		{
			levels[i] = Obj((i + 1).ToString(), null, new Vector3(-13.5f + i * 3f, 0f, i % 2 == 0 ? -3f : 3f), false, "Level");
			Box(levels[i], new Vector3(2f, 0.5f, 2f)).enabled = false;
			Add<TweenRotation>(levels[i]);
			Add<SpriteRenderer>(levels[i], "sprite", uncleared);
			details[i] = Set(new LevelDetails(), "_levelNumber", i + 1, "_levelObjective", objectives[i]);
		}
		GameObject mission = Obj("MissionDialog", root, active: false);
		UILabel objective = Label("Objective", mission);
		GameObject back = Label("Level Selection Back", root, "Back", false).gameObject;

		// Audio.
		AudioSource buttons = Source("Button Sounds", root);

		GameObject menu = Obj("MainMenu");
		Add<DynamicAnimationController>(menu, "_hintTween", Tween(hint, 1f));
		Add<InappPurchases>(menu);
		MainMenuManager manager = Add<MainMenuManager>(menu, "_dragableCamera", mapCamera, "_nguiCamera", ui, "_mainBG", mainBG, "_inappStore", store,
			"_loading", loading, "_removeAddsButton", removeAds, "_quitDialog", quit, "_settingDialog", settings,
			"_rateLink", "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID", "_fbLink", "https://www.facebook.com/YOUR_PAGE",
			"_shareLink", "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID", "_moreLink", "https://play.google.com/store/apps/developer?id=YOUR_DEVELOPER",
			"WatchVideoPopup", watch, "idlePopup", idle, "price_Obj", price, "_buyButton", references._buyButton,
			"_selectedButton", Label("Selected", store, "Selected", false).gameObject, "_purchasedButton", Label("Purchased", store, "Purchased", false).gameObject,
			"_equipButton", Label("Equip", store, "Equip", false).gameObject, "_nextButtonNavigation", Icon("Next Hint", store, "Arrow", false).gameObject,
			"_nextButtonLevelSelection", Label("Play Button", store, "Play").gameObject, "_wall", Icon("Wall", store, "Dim", false).gameObject,
			"_bulletEffect", Add<ParticleSystem>(Obj("Bullet Effect", store)), "_medicEffect", Add<ParticleSystem>(Obj("Medic Effect", store)),
			"_coinEffect", Add<ParticleSystem>(Obj("Coin Effect", store)), "_inAppStore", store, "_inAppStoreReferences", references,
			"_navigationIndexes", tabs, "_weapons", weaponItems,
			"_armor", new[] { Item("Body Armor", store, StoreContentType.ARMOR, 0, 3000, PurchaseType.ONE_TIME, ItemType.NON_CONSUMEABLE, 0, false, "Starts every level with 100 armor.") },
			"_healthPack", new[] { Item("Medic Kits", store, StoreContentType.HEALTH_KIT, 0, 500, PurchaseType.INFINITE, ItemType.CONSUMEABLE, 5, false, "Five kits that restore full health.") },
			"_bullets", new[] { Item("Bullets", store, StoreContentType.BULLETS, 0, 300, PurchaseType.INFINITE, ItemType.CONSUMEABLE, 20, false, "Twenty extra rounds for your reserve.") },
			"_remoteItems", coinPacks, "_tapNotification", tapNotification, "_gameLevels", details, "_missionObjectiveLabel", objective,
			"_missionObjectiveDialog", Tween(mission, 0.5f), "_unclearedLevel", uncleared, "_clearedLevel", cleared, "_levelSelectionBackButton", back,
			"_levelObjects", levels, "_musicSpriteComponent", music, "_soundSpriteComponent", sound, "_audioMixerSnapShots", Snapshots(),
			"_buttonAudioSource", buttons, "_buttonClickSounds", Clicks());
		mainBG.onFinished.Add(new EventDelegate(manager.OnMainBGAnimationCompleted));

		Add<CallAds>(Obj("CallAds"), "Delme", Add<Text>(Obj("CallAdsText", root)));
		Add<AdsManager>(Obj("Ads"), "app_appid", AdmobApp);
	}
}
