/*
 * Drives the main menu scene: level selection on a draggable camera, audio settings, social links,
 * the quit dialog and an in-game store. StoreItems subclasses hold per-item data and set the
 * shared store buttons through the static MainMenuManager._mainMenuInstance, so that instance must
 * be assigned in Start before any item is set up. Local items are paid for with coins through
 * IOStream. Remote items open a watch-video popup, and Update completes the purchase once the
 * "GiveReward" preference reads "True". Store browsing keeps the current category array and a
 * position in it, and each move hides the previous item before showing the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

[System.Serializable]
public abstract class StoreItems {

	public string _itemDisplayName;
	public GameObject _modelReference;
	public StoreContentType _itemType;
	public Currency _itemPurchaseCurrency;
	public PurchaseType _itemPurchaseType;
	public ItemType _itemUseType;
	/// <summary>
	/// Key used with _itemType for IOStream purchase and selection records; not the item's position
	/// in the category array, which MainMenuManager tracks separately.
	/// </summary>
	public int _itemIndex;
	public int _itemPrice;
	/// <summary>
	/// Amount added to the inventory per purchase; for remote items it is handed to InappPurchases
	/// instead.
	/// </summary>
	public int _purchaseResultCount;
	public string _itemDescription;
	public string _itemInappKey;
	/// <summary>
	/// These two flags alone show or hide the next and previous arrows, and the arrows are what let
	/// browsing step beyond the array, so they must match the item's place in its array.
	/// </summary>
	public bool isNextAvailable;
	public bool isPrevAvailable;

	public abstract void purchaseItem ();

	/// <summary>
	/// The coins sprite is shown for COINS and the dollar sprite for every other currency, but "$"
	/// is appended only for DOLLARS; e.g. price 2 in DOLLARS shows "2$".
	/// </summary>
	public virtual void setupItem ()
	{
		MainMenuManager instance = MainMenuManager._mainMenuInstance;

		instance.nextNavigationEnabled = isNextAvailable;
		instance.previousNavigationEnabled = isPrevAvailable;

		instance._inAppStoreReferences._topLabel.text = _itemDisplayName;
		instance._inAppStoreReferences._purchaseTypeIcon.spriteName = _itemPurchaseCurrency == Currency.COINS ? MainMenuManager.COINS_SPRITE : MainMenuManager.DOLLARS_SPRITE;
		instance._inAppStoreReferences._currentItemPrice.text = _itemPrice.ToString () + (_itemPurchaseCurrency == Currency.DOLLARS ? "$" : string.Empty);
		instance._inAppStoreReferences._productDescriptionLabel.text = _itemDescription;

		// The model is shown here and hidden again by MainMenuManager.HidePreviousItems when
		// another item replaces this one.
		_modelReference.SetActive (true);

		checkItemLocalPurchseStatus (instance);
	}

	protected void displayPurchased ()
	{
		MainMenuManager._mainMenuInstance._purchasedButton.gameObject.SetActive (true);
		MainMenuManager._mainMenuInstance._buyButton.gameObject.SetActive (false);
		MainMenuManager._mainMenuInstance.UpdateStoreHeader ();
	}

	protected void displaySelected ()
	{
		MainMenuManager._mainMenuInstance._selectedButton.gameObject.SetActive (true);
		MainMenuManager._mainMenuInstance._buyButton.gameObject.SetActive (false);
		MainMenuManager._mainMenuInstance.UpdateStoreHeader ();
	}

	public virtual void unsetItem ()
	{
	}

	public virtual void OnSelectItem ()
	{
	}

	/// <summary>
	/// Four outcomes: INFINITE items always show Buy; purchased and selected shows Selected;
	/// purchased but not selected shows Equip; not purchased shows Buy. Only the INFINITE branch
	/// hides the purchased button.
	/// </summary>
	private void checkItemLocalPurchseStatus (MainMenuManager _localInstance)
	{
		if (_itemPurchaseType == PurchaseType.INFINITE)
		{
			_localInstance._buyButton.SetActive (true);
			_localInstance._selectedButton.SetActive (false);
			_localInstance._purchasedButton.SetActive (false);
			_localInstance._equipButton.SetActive (false);
		}
		else if (IOStream.isItemPurchased (_itemType, _itemIndex))
		{
			if (IOStream.isItemSelected (_itemType, _itemIndex))
			{
				_localInstance._selectedButton.SetActive (true);
				_localInstance._buyButton.SetActive (false);
				_localInstance._equipButton.SetActive (false);
			}
			else
			{
				_localInstance._equipButton.SetActive (true);
				_localInstance._buyButton.SetActive (false);
				_localInstance._selectedButton.SetActive (false);
			}
		}
		else
		{
			_localInstance._buyButton.SetActive (true);
			_localInstance._selectedButton.SetActive (false);
			_localInstance._equipButton.SetActive (false);
		}
	}

	/// <summary>
	/// Records the selection and then re-reads the stored state, so the buttons follow whatever
	/// IOStream now reports.
	/// </summary>
	public void selectItem ()
	{
		IOStream.selectedItem (_itemType, _itemIndex);
		checkItemLocalPurchseStatus (MainMenuManager._mainMenuInstance);
	}

	/// <summary>
	/// Unlike selectItem, this sets the buttons directly instead of re-reading purchase state.
	/// </summary>
	public void equipItem ()
	{
		MainMenuManager instance = MainMenuManager._mainMenuInstance;

		IOStream.selectedItem (_itemType, _itemIndex);
		instance._equipButton.SetActive (false);
		instance._selectedButton.SetActive (true);
		instance._purchasedButton.SetActive (false);
	}
}

[System.Serializable]
public class RemoteItem : StoreItems {

	public override void setupItem ()
	{
		base.setupItem ();
	}

	/// <summary>
	/// No purchase happens here: the count and this item are passed to InappPurchases, and the
	/// watch-video popup replaces the store until the player answers.
	/// </summary>
	public override void purchaseItem ()
	{
		MainMenuManager._mainMenuInstance.gameObject.GetComponent<InappPurchases> ().setVariables (_purchaseResultCount, this);
		MainMenuManager._mainMenuInstance.showWatchVideoPanel ();
	}

	/// <summary>
	/// Public wrapper so code outside the hierarchy can reach the protected displayPurchased.
	/// </summary>
	public void updateBaseClassPurchased ()
	{
		displayPurchased ();
	}

	public override void unsetItem ()
	{
		Debug.Log("Un-Setting item");
	}

	public override void OnSelectItem ()
	{
		base.OnSelectItem ();
		Debug.Log("Item Selected");
	}
}

[System.Serializable]
public class LocalItem : StoreItems {

	public override void setupItem ()
	{
		base.setupItem ();
	}

	/// <summary>
	/// Coins are checked first. On success the effect matches the item type, then IOStream records
	/// the purchase and adds _purchaseResultCount to the inventory. Consumables are also selected
	/// at once; other items only show as purchased.
	/// </summary>
	public override void purchaseItem ()
	{
		MainMenuManager instance = MainMenuManager._mainMenuInstance;

		if (IOStream.isEnoughCoinsAvailable(_itemPrice))
		{
			//spawn purchased item effect according to content type
			if (_itemType == StoreContentType.BULLETS) 
			{
				instance._bulletEffect.Play ();
			}
			else if(_itemType == StoreContentType.HEALTH_KIT)
			{
				instance._medicEffect.Play ();
			}
			else
			{
				instance._coinEffect.Play ();
			}

			instance.PlayAudioShot(MainMenuManager.ButtonClick.Coin_Purchase);

			//purchase the item for future use
			IOStream.purchaseItem(_itemType , _itemIndex , _itemPrice);

			//Add item to user's inventory
			IOStream.addItem(_itemType , _purchaseResultCount);

			//Select or puchase use type item depending on usage type of the item
			if(_itemUseType == ItemType.CONSUMEABLE)
			{
				IOStream.selectedItem (_itemType, _itemIndex);
				displaySelected ();
			}
			else
			{
				displayPurchased ();
			}

			Debug.Log("Inapp item purchased");
		}

		else 
		{
			// Passes the COINS tab object to NavigationManager, which matches on object name, so
			// that tab object must be named "Coins" for the redirect to do anything.
			instance.NavigationManager(instance._navigationIndexes[(int)StoreContentType.COINS].gameObject);
			Debug.Log("Not Enough Coins");
		}
	}

	public override void unsetItem ()
	{
		Debug.Log("Un-Setting item");
	}
}

public class MainMenuManager : MonoBehaviour {

	/// <summary>
	/// Index 0 is the first item of every category and the weapon granted on first launch.
	/// </summary>
	private const int TOTAL_LEVEL_NUM = 10;
	private const int INITIAL_ITEM_INDEX = 0;
	public const string COINS_SPRITE = "Coin Bar";
	public const string DOLLARS_SPRITE = "Price Icon";

	/// <summary>
	/// Shared handle used by store items and other scripts; assigned in Start.
	/// </summary>
	public static MainMenuManager _mainMenuInstance = null;

	[SerializeField][Header("General References")] private Camera _dragableCamera;
	[SerializeField] private Camera _nguiCamera;
	[SerializeField] private TweenAlpha _mainBG;
	[SerializeField] private GameObject _inappStore;
	[SerializeField] private GameObject _loading;
	[SerializeField] private GameObject _removeAddsButton;
	[SerializeField] private GameObject _quitDialog;
	[SerializeField] private GameObject _settingDialog;

	[SerializeField][Header("Social Links")] private string _rateLink;
	[SerializeField] private string _fbLink;
	[SerializeField] private string _shareLink;
	[SerializeField] private string _moreLink;

	public GameObject WatchVideoPopup;
	public GameObject idlePopup;
	public GameObject price_Obj;

	[Header("Inapp Store")] public GameObject _buyButton;
	public GameObject _selectedButton;
	public GameObject _purchasedButton;
	public GameObject _equipButton;
	public GameObject _nextButtonNavigation;
	public GameObject _nextButtonLevelSelection;
	public GameObject _wall;
	public ParticleSystem _bulletEffect;
	public ParticleSystem _medicEffect;
	public ParticleSystem _coinEffect;
	[SerializeField] private GameObject _inAppStore;
	public GameStore _inAppStoreReferences;
	public GameObject[] _navigationIndexes;
	[SerializeField] private LocalItem[] _weapons;
	[SerializeField] private LocalItem[] _armor;
	[SerializeField] private LocalItem[] _healthPack;
	[SerializeField] private LocalItem[] _bullets;
	[SerializeField] private RemoteItem[] _remoteItems;

	[Header("Level Selection")][SerializeField] private GameObject _tapNotification;
	[SerializeField] private LevelDetails[] _gameLevels;
	[SerializeField] private UILabel _missionObjectiveLabel;
	[SerializeField] private TweenAlpha _missionObjectiveDialog;
	[SerializeField] private Sprite _unclearedLevel;
	[SerializeField] private Sprite _clearedLevel;
	[SerializeField] private GameObject _levelSelectionBackButton;
	[SerializeField] private GameObject[] _levelObjects;

	[Header("Audio Effects")][SerializeField] private UISprite _musicSpriteComponent;
	[SerializeField] private UISprite _soundSpriteComponent;
	[SerializeField] private AudioMixerSnapshot[] _audioMixerSnapShots;
	[SerializeField] private AudioSource _buttonAudioSource;
	[SerializeField] private AudioClip[] _buttonClickSounds;

	/// <summary>
	/// Set while the quit dialog is open so Escape does not open it again.
	/// </summary>
	private bool _dialogDisplayed;
	private GameObject _lastNavigationButton;
	private StoreItems _storeItem;
	/// <summary>
	/// Category array being browsed; _itemIndex is the position of _storeItem within it.
	/// </summary>
	private StoreItems[] _itemsContainer;
	private int _itemIndex;
	private DynamicAnimationController _animationController;

	/// <summary>
	/// The shared instance is assigned before LoadSettings; defaultItemsUnlock runs first and uses
	/// only IOStream and PlayerPrefs.
	/// </summary>
	void Start ()
	{
		_animationController = GetComponent<DynamicAnimationController> ();
		// The tap hint shows until the "Tapped" preference becomes nonzero.
		_tapNotification.gameObject.SetActive (PlayerPrefs.GetInt ("Tapped", 0) == 0);
		defaultItemsUnlock ();
		_mainMenuInstance = this;
		Time.timeScale = 1f;
		LoadSettings ();
	}

	void Update ()
	{
		// Escape opens the quit dialog only from the bare main menu: no dialog, settings, store or
		// video popup showing, and the main background still active.
		if (Input.GetKeyDown (KeyCode.Escape) && !_dialogDisplayed && _mainBG.gameObject.activeSelf && !_settingDialog.gameObject.activeSelf && !_inAppStore.gameObject.activeSelf && !WatchVideoPopup.activeSelf)
		{
			AdsManager.Instance.showHeyzap ();
			_dialogDisplayed = true;
			PlayAudioShot (ButtonClick.Window_Open);
			_quitDialog.SetActive (true);
			idlePopup.SetActive (false);
		}

		// Left clicks cast a ray from the level camera; a hit on a collider tagged "Level" opens
		// that level's dialog, with the collider's name as the level number.
		if (Input.GetMouseButtonDown (0) && _dragableCamera.gameObject.activeSelf)
		{
			Ray ray = _dragableCamera.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;

			if (Physics.Raycast (ray, out hit) && hit.collider.gameObject.tag == "Level")
			{
				OpenLevelDescriptionDialog (hit.collider.name);
				Debug.Log ("Level button clicked");
			}
		}

		// Finishes a rewarded purchase for the item that opened the popup (_storeItem). The flag
		// is reset to "false", which no longer equals "True", so the purchase runs once per
		// reward.
		if (PlayerPrefs.GetString ("GiveReward") == "True")
		{
			_inappStore.SetActive (true);
			WatchVideoPopup.SetActive (false);
			_mainMenuInstance.gameObject.GetComponent<InappPurchases> ().Purchase (_storeItem._itemInappKey);
			PlayerPrefs.SetString ("GiveReward", "false");
			PlayerPrefs.Save ();
		}
	}

	public void HideBanner ()
	{
	}

	public void ShowBanner ()
	{
	}

	private void LoadSettings ()
	{
		LoadAudioSettings ();
	}

	private void LoadAudioSettings ()
	{
		// Chooses one of four snapshots: both off gives Mute, music off gives Music_Mute, sound
		// off gives Sound_Mute, otherwise Normal. Audio_States values index _audioMixerSnapShots,
		// so the array order must match the enum. Missing keys count as on.
		if (PlayerPrefs.GetInt ("Music", 1) == 0 && PlayerPrefs.GetInt ("Sound", 1) == 0)
		{
			_audioMixerSnapShots[(int)Audio_States.Mute].TransitionTo (0f);
		}
		else if (PlayerPrefs.GetInt ("Music", 1) == 0)
		{
			_audioMixerSnapShots[(int)Audio_States.Music_Mute].TransitionTo (0f);
		}
		else if (PlayerPrefs.GetInt ("Sound", 1) == 0)
		{
			_audioMixerSnapShots[(int)Audio_States.Sound_Mute].TransitionTo (0f);
		}
		else
		{
			_audioMixerSnapShots[(int)Audio_States.Normal].TransitionTo (0f);
		}

		LoadAudioIconSettings ();
	}

	private void LoadAudioIconSettings ()
	{
		_musicSpriteComponent.spriteName = PlayerPrefs.GetInt ("Music", 1) == 1 ? "music_on_icon" : "music_off_icon";
		_soundSpriteComponent.spriteName = PlayerPrefs.GetInt ("Sound", 1) == 1 ? "sound_on_icon" : "sound_off_icon";

		// Copies the resolved atlas sprite name into the button's normal sprite so the button
		// keeps the new icon when it returns to its idle state.
		_musicSpriteComponent.gameObject.GetComponent<UIButton> ().normalSprite = _musicSpriteComponent.GetAtlasSprite ().name;
		_soundSpriteComponent.gameObject.GetComponent<UIButton> ().normalSprite = _soundSpriteComponent.GetAtlasSprite ().name;
	}

	/// <summary>
	/// "Unlocked Level" is 1-based with a default of 1. For example, 3 gives index 2: that level is
	/// shown clickable, and levels 0 and 1 get the cleared sprite, stop rotating and lose their
	/// colliders.
	/// </summary>
	private void LoadLevels ()
	{
		int unlockedIndex = PlayerPrefs.GetInt ("Unlocked Level", 1) - 1;

		_levelObjects[unlockedIndex].gameObject.SetActive (true);
		_levelObjects[unlockedIndex].GetComponent<BoxCollider> ().enabled = true;

		//mark all previous levels as cleared
		for (int i = 0; i < unlockedIndex; i++)
		{
			_levelObjects[i].GetComponent<TweenRotation> ().enabled = false;
			_levelObjects[i].GetComponent<SpriteRenderer> ().sprite = _clearedLevel;
			_levelObjects[i].GetComponent<BoxCollider> ().enabled = false;
			_levelObjects[i].gameObject.SetActive (true);
		}

		CameraDragging cameraDragging = _dragableCamera.GetComponent<CameraDragging> ();
		// Moves the camera target to 6 units left of and 4 units beyond the newest unlocked level,
		// keeping the camera's height.
		cameraDragging.setTargetVector = new Vector3 (_levelObjects[unlockedIndex].transform.position.x - 6f, cameraDragging.gameObject.transform.position.y, _levelObjects[unlockedIndex].transform.position.z + 4f);
	}

	private void OpenLevelDescriptionDialog (string _levelNumber)
	{
		PlayAudioShot (ButtonClick.Window_Open);

		// The name is parsed as a 1-based number; "4" reads _gameLevels[3] and saves 4 as "Current
		// Level". A name that is not an integer makes int.Parse throw.
		LevelDetails levelDetails = _gameLevels[int.Parse (_levelNumber) - 1];
		_missionObjectiveLabel.text = levelDetails._levelObjective;

		PlayerPrefs.SetInt ("Current Level", int.Parse (_levelNumber));

		_missionObjectiveDialog.gameObject.SetActive (true);
		_missionObjectiveDialog.PlayForward ();
	}

	/// <summary>
	/// ButtonClick values index _buttonClickSounds, so the clip array must follow the enum order.
	/// </summary>
	public void PlayAudioShot (ButtonClick _localClip)
	{
		_buttonAudioSource.PlayOneShot (_buttonClickSounds[(int)_localClip]);
	}

	public void OnQuitYes ()
	{
		Application.Quit ();
	}

	public void OnQuitNo ()
	{
		PlayAudioShot (ButtonClick.Main_Button_Click);
		_quitDialog.SetActive (false);
		_dialogDisplayed = false;
		idlePopup.SetActive (true);
	}

	/// <summary>
	/// Activating the camera enables the level raycast in Update; LoadLevels then lays out progress
	/// and aims the camera.
	/// </summary>
	public void OnPlay ()
	{
		PlayAudioShot (ButtonClick.Main_Button_Click);
		resetDemo ();
		_dragableCamera.gameObject.SetActive (true);
		LoadLevels ();
		_mainBG.PlayForward ();
		_animationController.animationCompleted ();
	}

	private void resetDemo ()
	{
		_wall.SetActive (false);
		_nextButtonNavigation.SetActive (true);
		_nextButtonLevelSelection.SetActive (true);
	}

	public void OnSettings ()
	{
		PlayAudioShot (ButtonClick.Window_Open);
	}

	public void OnRateUs ()
	{
		PlayAudioShot (ButtonClick.Main_Button_Click);
		Application.OpenURL (_rateLink);
	}

	public void OnFacebook ()
	{
		PlayAudioShot (ButtonClick.Inner_Button_Click);
		Application.OpenURL (_fbLink);
	}

	public void OnShare ()
	{
		PlayAudioShot (ButtonClick.Inner_Button_Click);
		SocialNetworks.ShareURL ("Call Of Sniper", _shareLink);
	}

	public void OnMoreGames ()
	{
		PlayAudioShot (ButtonClick.Inner_Button_Click);
		Application.OpenURL (_moreLink);
	}

	public void OnMusic ()
	{
		PlayAudioShot (ButtonClick.Inner_Button_Click);
		// Toggles between 1 and 0 (a missing key counts as 1), then reapplies snapshot and icons.
		PlayerPrefs.SetInt ("Music", PlayerPrefs.GetInt ("Music", 1) == 1 ? 0 : 1);
		LoadAudioSettings ();
	}

	public void OnSound ()
	{
		PlayAudioShot (ButtonClick.Inner_Button_Click);
		PlayerPrefs.SetInt ("Sound", PlayerPrefs.GetInt ("Sound", 1) == 1 ? 0 : 1);
		LoadAudioSettings ();
	}

	public void OnOpenDialog (GameObject _localDialogReference)
	{
		PlayAudioShot (ButtonClick.Window_Open);
		_localDialogReference.SetActive (true);
	}

	public void OnCloseDialog (GameObject _localDialogReference)
	{
		PlayAudioShot (ButtonClick.Window_Close);
		_localDialogReference.SetActive (false);
		idlePopup.SetActive (true);
	}

	public void CloseQuietly (GameObject _localDialogReference)
	{
		_localDialogReference.SetActive (false);
	}

	public void OpenQuietly (GameObject _localDialogReference)
	{
		_localDialogReference.SetActive (true);
	}

	public void OnRemoveAdds ()
	{
	}

	public void OnLevelSelectionBack ()
	{
		_levelSelectionBackButton.gameObject.SetActive (false);
		PlayAudioShot (ButtonClick.Window_Close);
		_mainBG.gameObject.SetActive (true);
		_missionObjectiveDialog.gameObject.SetActive (false);
		_dragableCamera.gameObject.SetActive (false);
		_mainBG.ResetToBeginning ();
	}

	/// <summary>
	/// The coroutine is started by name, so the string must match the LoadLevel method.
	/// </summary>
	public void OnLoadLevel ()
	{
		_loading.SetActive (true);
		StartCoroutine ("LoadLevel");
	}

	private IEnumerator LoadLevel ()
	{
		SceneManager.LoadSceneAsync ("Gameplay");
		yield return null;
	}

	public void OpenURL (string url)
	{
		Application.OpenURL (url);
	}

	/// <summary>
	/// On the first purchase while "Store Demo" is 0, the store tutorial advances and the flag is
	/// set to 1, ending it.
	/// </summary>
	public void Buy ()
	{
		if (_storeItem != null)
		{
			_storeItem.purchaseItem ();
		}

		if (PlayerPrefs.GetInt ("Store Demo", 0) == 0)
		{
			_nextButtonLevelSelection.gameObject.SetActive (true);
			_animationController.OnPlayTween (Vector3.zero);
			PlayerPrefs.SetInt ("Store Demo", 1);
		}
	}

	public void showWatchVideoPanel ()
	{
		WatchVideoPopup.SetActive (true);
		_inappStore.SetActive (false);
	}

	/// <summary>
	/// In the editor the reward is granted at once through the flag that Update polls; on devices a
	/// rewarded ad is requested instead.
	/// </summary>
	public void Yes_Func ()
	{
		if (Application.isEditor)
		{
			PlayerPrefs.SetString ("GiveReward", "True");
			PlayerPrefs.Save ();
		}
		else
		{
			AdsManager.Instance.ShowRewardedUnityADS ();
		}
	}

	public void No_Func ()
	{
		WatchVideoPopup.SetActive (false);
		_inappStore.SetActive (true);
	}

	public void g_plusBtn_Click ()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL ("https://plus.google.com/share?url=https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID");
		}
	}

	public void TwitterBtn_Click ()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL ("http://twitter.com/share?text=Call of Sniper: The Last Commando&url=https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID");
		}
	}

	public void equipItem ()
	{
		if (_storeItem != null)
		{
			PlayAudioShot (ButtonClick.Start_Game);
			_storeItem.equipItem ();
		}
	}

	/// <summary>
	/// Swaps the faded main background for the level selection back button.
	/// </summary>
	public void OnMainBGAnimationCompleted ()
	{
		_mainBG.gameObject.SetActive (false);
		_levelSelectionBackButton.gameObject.SetActive (true);
	}

	/// <summary>
	/// Reads true only when both arrows are active; the setter changes both together.
	/// </summary>
	public bool navigationEnabled
	{
		get
		{
			return _inAppStoreReferences._nextNavigation.activeSelf && _inAppStoreReferences._previousNavigation.activeSelf;
		}
		set
		{
			_inAppStoreReferences._nextNavigation.SetActive (value);
			_inAppStoreReferences._previousNavigation.SetActive (value);
		}
	}

	public bool nextNavigationEnabled
	{
		get
		{
			return _inAppStoreReferences._nextNavigation.activeSelf;
		}
		set
		{
			_inAppStoreReferences._nextNavigation.SetActive (value);
		}
	}

	public bool previousNavigationEnabled
	{
		get
		{
			return _inAppStoreReferences._previousNavigation.activeSelf;
		}
		set
		{
			_inAppStoreReferences._previousNavigation.SetActive (value);
		}
	}

	/// <summary>
	/// Runs once per install: weapon 0 is marked purchased and selected, and "Defaults" stops it
	/// from running again.
	/// </summary>
	private void defaultItemsUnlock ()
	{
		if (PlayerPrefs.GetInt ("Defaults", 0) == 0)
		{
			IOStream.selectedItem (StoreContentType.WEAPONS, INITIAL_ITEM_INDEX);
			IOStream.defaultPurchaseItem (StoreContentType.WEAPONS, INITIAL_ITEM_INDEX);
			PlayerPrefs.SetInt ("Defaults", 1);
		}
	}

	/// <summary>
	/// Always opens on the Weapons tab at its first item. During the store demo a wall and the
	/// next-step button guide the player.
	/// </summary>
	public void OnOpenStore ()
	{
		idlePopup.SetActive (false);
		PlayAudioShot (ButtonClick.Window_Open);
		Navigtation (StoreContentType.WEAPONS);
		_itemsContainer = _weapons;
		InitializeInventory (_weapons[INITIAL_ITEM_INDEX], INITIAL_ITEM_INDEX);
		UpdateStoreHeader ();
		_inAppStore.gameObject.SetActive (true);

		if (PlayerPrefs.GetInt ("Store Demo", 0) == 0)
		{
			_wall.gameObject.SetActive (true);
			_nextButtonNavigation.gameObject.SetActive (true);
			_nextButtonLevelSelection.gameObject.SetActive (false);
			_animationController.OnPlayTween (Vector3.zero);
		}
	}

	public void UpdateStoreHeader ()
	{
		_inAppStoreReferences._currentBullets.text = IOStream.getAvailableBullets ().ToString ();
		_inAppStoreReferences._currentCoins.text = IOStream.getAvailableGoldCoins ().ToString ();
		_inAppStoreReferences._currentMedics.text = IOStream.getAvailableMedicKits ().ToString ();
	}

	/// <summary>
	/// Chooses the category by the clicked object's name; any other name changes nothing. Each tab
	/// resets browsing to index 0. Health Pack and Coins hide the equip button after setup, and
	/// Coins also hides the price object.
	/// </summary>
	public void NavigationManager (GameObject _obj)
	{
		switch (_obj.name)
		{
		case "Weapons":
			PlayAudioShot (ButtonClick.Inner_Button_Click);
			Navigtation (StoreContentType.WEAPONS);
			_itemsContainer = _weapons;
			InitializeInventory (_weapons[INITIAL_ITEM_INDEX], INITIAL_ITEM_INDEX);
			price_Obj.SetActive (true);
			break;
		case "Armor":
			PlayAudioShot (ButtonClick.Inner_Button_Click);
			Navigtation (StoreContentType.ARMOR);
			_itemsContainer = _armor;
			InitializeInventory (_armor[INITIAL_ITEM_INDEX], INITIAL_ITEM_INDEX);
			price_Obj.SetActive (true);
			break;
		case "Health Pack":
			PlayAudioShot (ButtonClick.Inner_Button_Click);
			Navigtation (StoreContentType.HEALTH_KIT);
			_itemsContainer = _healthPack;
			InitializeInventory (_healthPack[INITIAL_ITEM_INDEX], INITIAL_ITEM_INDEX);
			_mainMenuInstance._equipButton.SetActive (false);
			price_Obj.SetActive (true);
			break;
		case "Bullets":
			PlayAudioShot (ButtonClick.Inner_Button_Click);
			Navigtation (StoreContentType.BULLETS);
			_itemsContainer = _bullets;
			InitializeInventory (_bullets[INITIAL_ITEM_INDEX], INITIAL_ITEM_INDEX);
			price_Obj.SetActive (true);
			break;
		case "Coins":
			PlayAudioShot (ButtonClick.Inner_Button_Click);
			Navigtation (StoreContentType.COINS);
			_itemsContainer = _remoteItems;
			InitializeInventory (_remoteItems[INITIAL_ITEM_INDEX], INITIAL_ITEM_INDEX);
			_mainMenuInstance._equipButton.SetActive (false);
			price_Obj.SetActive (false);
			break;
		}
	}

	/// <summary>
	/// Highlights a tab by turning on its first child and turning off the previous tab's.
	/// StoreContentType values index _navigationIndexes.
	/// </summary>
	public void Navigtation (StoreContentType _contentType)
	{
		if (_lastNavigationButton != null)
		{
			_lastNavigationButton.transform.GetChild (0).gameObject.SetActive (false);
		}

		_navigationIndexes[(int)_contentType].transform.GetChild (0).gameObject.SetActive (true);
		_lastNavigationButton = _navigationIndexes[(int)_contentType].gameObject;
	}

	/// <summary>
	/// The old item is hidden before _storeItem is replaced, because HidePreviousItems reads the
	/// current item's model.
	/// </summary>
	private void InitializeInventory (StoreItems _item, int _index = 0)
	{
		HidePreviousItems ();
		_storeItem = _item;
		_itemIndex = _index;
		UpdateStoreContents ();
	}

	private void UpdateStoreContents ()
	{
		_storeItem.setupItem ();
	}

	/// <summary>
	/// Returns on the first call, when nothing is shown. The equip button is left alone because
	/// setupItem sets it again.
	/// </summary>
	private void HidePreviousItems ()
	{
		if (_storeItem == null)
			return;

		_storeItem._modelReference.SetActive (false);
		_buyButton.SetActive (false);
		_selectedButton.SetActive (false);
		_purchasedButton.SetActive (false);
	}

	/// <summary>
	/// Moves to the next array position, which is only reachable through the arrow that the current
	/// item's isNextAvailable flag shows. During the store demo it also hides the demo's next hint
	/// and plays the tutorial tween.
	/// </summary>
	public void OnNavigationNext ()
	{
		PlayAudioShot (ButtonClick.SWIPE);
		InitializeInventory (_itemsContainer[_itemIndex + 1], _itemIndex + 1);

		if (PlayerPrefs.GetInt ("Store Demo", 0) == 0)
		{
			_nextButtonNavigation.gameObject.SetActive (false);
			_animationController.OnPlayTween (Vector3.zero);
		}
	}

	public void OnNavigationPrevious ()
	{
		PlayAudioShot (ButtonClick.SWIPE);
		InitializeInventory (_itemsContainer[_itemIndex - 1], _itemIndex - 1);
	}

	public enum Audio_States
	{
		Normal = 0,
		Music_Mute = 1,
		Sound_Mute = 2,
		Mute = 3
	}

	public enum ButtonClick
	{
		Main_Button_Click = 0,
		Inner_Button_Click = 1,
		Start_Game = 2,
		Window_Open = 3,
		Window_Close = 4,
		Coin_Purchase = 5,
		Dollar_Purchase = 6,
		SWIPE = 7
	}
}
