/*
 * Sets up a gameplay level and runs its pause, win, lose and scene-reload flow. Awake clears the
 * static references, then finds the audio and time-of-day managers by tag. It then loads the saved
 * level and places the player, and finally starts that level's music and sky settings. Later steps
 * use references set by earlier ones, so this order must be kept. Dialogs are opened and closed in
 * pairs: OpenDialog records which dialog is open so CloseDialog hides that same one. Pause and
 * game-over set Time.timeScale to 0; resume restores it to 1.
 */
using UnityEngine;
using System.Collections;

public class Gamemanager : MonoBehaviour 
{
    [Header("Other References")]
    [SerializeField]
    private GameObject _mainCamera;
    [SerializeField]
    private FPSUI _crossHair;
    [SerializeField]
    private CameraFilterPack_TV_Distorted _cameraDistortion;
    [SerializeField]
    private GameObject _nextButton;

    [Header("Userinterface and Dialogs References")]
    [SerializeField]
    private GameObject _dialogsContainer;
    [SerializeField]
    private GameObject[] _dialogs;
    [SerializeField]
    private GameObject _loadingDialog;

    [Header("Level Settings")]
    [SerializeField]
    private Level[] _gameplayLevels; 

    /// <summary>
    /// Static so it keeps its value across scene reloads. It holds the zero-based index of the
    /// loaded level.
    /// </summary>
    public static int _currentLevel = -1;

    public UISlider _touchSenstivitySlider;
    public static Gamemanager _gameManagerInstance;
    public static AudioManager _audioManagerInstance;
    public static TOD_Manager _timeOfDayManagerInstance;

    [HideInInspector]
    public Level _currentLoadedLevel;
    private GAME_DIALOGS _currentOpenedDialog;

    private bool _gameDecision;
    private bool _senstivityDialogDisplay;

    public UILabel _totalCoins;

    private void Awake()
    {
        Application.targetFrameRate                                     = 60;
        Time.timeScale                                                  = 1.0f;
        defaultsInitializers();
        setReferences();
        loadLevelAndSettings();
        setLevelSettings();  
    }

    private void defaultsInitializers()
    {
        _gameManagerInstance                = null;
        _audioManagerInstance               = null;
        _timeOfDayManagerInstance           = null;
    }

    private void setReferences()
    {
        _gameManagerInstance                = this;
        // FindGameObjectWithTag requires objects tagged "Audio Manager" and "TOD Manager" in the
        // scene when Awake runs.
        _audioManagerInstance               = GameObject.FindGameObjectWithTag("Audio Manager").GetComponent<AudioManager>();
        _timeOfDayManagerInstance           = GameObject.FindGameObjectWithTag("TOD Manager").GetComponent<TOD_Manager>();
    }

    private void loadLevelAndSettings()
    {
        // The saved level number is one-based and defaults to 1. For example, a stored 3 loads
        // _gameplayLevels[2].
        _currentLevel                       = PlayerPrefs.GetInt("Current Level",1) - 1;
        _currentLoadedLevel                 = _gameplayLevels[_currentLevel];
        SetPlayer();
    }

    private void SetPlayer()
    {
        GameObject.FindGameObjectWithTag("WeaponManager").GetComponent<FPSWeaponManager>().EnableWeapon();
        Transform _playerTransform          = GameObject.FindGameObjectWithTag("Player").transform;
        _playerTransform.position           = _currentLoadedLevel._playerReferncePosition.position;
        _playerTransform.rotation           = _currentLoadedLevel._playerReferncePosition.rotation;
    }

    private void setLevelSettings()
    {
        // Defaults the slider to 0.15 when no sensitivity has been saved.
        _touchSenstivitySlider.value        = PlayerPrefs.GetFloat("Gameplay Senstivity", 0.15f);
        _audioManagerInstance.PlayGameMusic
        (
            _currentLoadedLevel._currentTimeOfDay, _currentLoadedLevel._currentScene
        );
        _timeOfDayManagerInstance.setTOD
        (
            _currentLoadedLevel._hours,_currentLoadedLevel._longitude,_currentLoadedLevel._latitude,_currentLoadedLevel._utcTime
        ); 
    }

    public void OnPause()
    {
        AdsManager.Instance.showUnityAd();
        Time.timeScale                      = 0.0f;
        OpenDialog(GAME_DIALOGS.GAME_PAUSE);
    }

    public void OnRestart()
    {
        _loadingDialog.SetActive(true);
        // The coroutine is started by name, so the string must match the LoadLevelAsync method
        // name exactly.
        StartCoroutine("LoadLevelAsync", "Gameplay");
    }

    public void OnResume()
    {
        _audioManagerInstance.PlayUIShot(MainMenuManager.ButtonClick.Inner_Button_Click);
        _cameraDistortion.enabled           = false;
        Time.timeScale                      = 1.0f;
        CloseDialog();
    }

    public void OnMainMenu()
    {
        _audioManagerInstance.PlayUIShot(MainMenuManager.ButtonClick.Inner_Button_Click);
        _loadingDialog.SetActive(true);
        StartCoroutine("LoadLevelAsync", "MainMenu");
    }

    public void OnNext()
    {
        _audioManagerInstance.PlayUIShot(MainMenuManager.ButtonClick.Inner_Button_Click);
        _loadingDialog.SetActive(true);
        // Increments the saved level before reloading, so the next Awake loads the following entry
        // of _gameplayLevels.
        PlayerPrefs.SetInt("Current Level", PlayerPrefs.GetInt("Current Level", 1) + 1);
        StartCoroutine("LoadLevelAsync", "Gameplay");
    }

    public void OnShowSenstivityDialog(TweenAlpha _tweenReference)
    {
        _audioManagerInstance.PlayUIShot(MainMenuManager.ButtonClick.Main_Button_Click);
        // Acts as a toggle: each call flips between showing the panel with a restarted fade-in and
        // hiding it at once.
        if (!_senstivityDialogDisplay)
        {
            _tweenReference.ResetToBeginning();
            _tweenReference.gameObject.SetActive(true);
            _tweenReference.PlayForward();
            _senstivityDialogDisplay        = true;
        }
        else
        {
            _tweenReference.gameObject.SetActive(false);
            _senstivityDialogDisplay        = false;
        }
    }

    private void OpenDialog(GAME_DIALOGS _dialog)
    {
        _audioManagerInstance.PlayUIShot(MainMenuManager.ButtonClick.Window_Open);
        _currentOpenedDialog                = _dialog;
        _dialogsContainer.gameObject.SetActive(true);
        // Dialogs are indexed by GAME_DIALOGS value, so the _dialogs array order must match that
        // enum.
        _dialogs[(int)_dialog].gameObject.SetActive(true);
        _crossHair.enabled                  = false;
        _cameraDistortion.enabled           = true;
        _mainCamera.gameObject.SetActive(false);
    }

    private void CloseDialog()
    {
        _audioManagerInstance.PlayUIShot(MainMenuManager.ButtonClick.Window_Close);
        _mainCamera.gameObject.SetActive(true);
        _cameraDistortion.enabled           = false;
        _crossHair.enabled                  = true;
        _dialogsContainer.gameObject.SetActive(false);
        _dialogs[(int)_currentOpenedDialog].gameObject.SetActive(false);
    }

    private IEnumerator LoadLevelAsync(string _levelName)
    {
        // The load is started and the coroutine ends after one frame. Nothing here waits for the
        // load to finish.
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(_levelName);
        yield return null;
    }

    public void OnGameDecision(GAME_STATE _state)
    {
        // Only the first decision of a level takes effect, so a later win cannot override a lose,
        // or the reverse.
        if (_gameDecision)
        {
            return;
        }
        Time.timeScale                      = 0.0f;
        if (_state == GAME_STATE.WIN)
        {
            // Unlocks the next level, capped at 10, and never lowers the saved unlock. For
            // example, winning level 4 with 2 unlocked stores 5, and winning level 10 stores 10.
            PlayerPrefs.SetInt("Unlocked Level", Mathf.Max(PlayerPrefs.GetInt("Unlocked Level", 1), PlayerPrefs.GetInt("Current Level", 1) < 10 ? PlayerPrefs.GetInt("Current Level", 1) + 1 : 10));
            // Hides the Next button after level 10, when no following level exists.
            if ((PlayerPrefs.GetInt("Current Level", 1) + 1) > 10)
            {
                _nextButton.SetActive(false);
            }
            IOStream.addCoins(500);
            _totalCoins.text                = IOStream.getAvailableGoldCoins().ToString();
            OpenDialog(GAME_DIALOGS.GAME_WIN);
        }
        else
        {
            OpenDialog(GAME_DIALOGS.GAME_LOSE);
        }
        _gameDecision                       = true;
        AdsManager.Instance.showUnityAd();
    }
}

/// <summary>
/// Inspector data for one level. It holds the player's spawn transform, the scene and time-of-day
/// values that select audio clips, and the hours, longitude, latitude and UTC values passed to
/// setTOD.
/// </summary>
[System.Serializable]
public class Level
{
    public string _sceneName;
    public Transform _playerReferncePosition;
    public CURRENT_SCENE _currentScene;
    public TIME_OF_DAY _currentTimeOfDay;

    public float _hours;
    public float _longitude;
    public float _latitude;
    public float _utcTime;

}
