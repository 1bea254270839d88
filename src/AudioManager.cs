/*
 * Chooses the audio mixer snapshot from the saved Music and Sound preferences, and plays scene
 * music, ambience and UI sounds. Each clip and snapshot is picked by casting an enum to an array
 * index. Because of this, the array order set in the Inspector must match the enum order. Both
 * preferences default to 1, meaning on, and only a stored 0 counts as off. PlayGameMusic reapplies
 * the snapshot before starting playback, so a level always starts with the current mix.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour 
{
    [Header("Audio Mixer References")]
    [SerializeField]

    [Header("General Settings")]
    private AudioMixerSnapshot[] _snapShots;
    [SerializeField]
    private AudioMixerSnapshot[] _snapShotsMain;

    [Header("General Audio Source Reference")]
    [SerializeField]
    private AudioSource _gameplayAudioSource;
    [SerializeField]
    private AudioSource _ambienceAudioSource;
    [SerializeField]
    private AudioSource _userInterfaceAudioSource;

    [Header("Ambience & Gameplay Clips References")]
    [SerializeField]
    private AudioClip[] _ambienceClips;
    [SerializeField]
    private AudioClip[] _gameplayClips;
    [SerializeField]
    private AudioClip[] _userInterfaceClips;

    /// <summary>
    /// Depends only on the Music preference. Any stored value other than 0 enables the kill-cam
    /// sound.
    /// </summary>
    public bool canPlayActionKillSound
    {
        get
        {
            return PlayerPrefs.GetInt("Music", 1) == 0 ? false : true;
        }
    }

	private void Start () 
    {
        LoadAudioSettings();
	}

    public void PlayUIShot(MainMenuManager.ButtonClick _buttonClick)
    {
        _userInterfaceAudioSource.PlayOneShot(_userInterfaceClips[(int)_buttonClick]);
    }

    public void PlayGameMusic(TIME_OF_DAY _currentTime, CURRENT_SCENE _currentScene)
    {
        LoadAudioSettings();
        // The gameplay clip is indexed by scene and the ambience clip by time of day. For example,
        // scene value 2 plays _gameplayClips[2].
        _gameplayAudioSource.clip = _gameplayClips[(int)_currentScene];
        _ambienceAudioSource.clip = _ambienceClips[(int)_currentTime];
        _gameplayAudioSource.Play();
        _ambienceAudioSource.Play();
    }

    public void LoadAudioSettings() 
    {

        // Checks both-off first; otherwise, with both preferences at 0, the Music-only branch
        // would win. Example: Music 0 and Sound 1 selects Music_Mute.
        if (PlayerPrefs.GetInt("Music", 1) == 0 && PlayerPrefs.GetInt("Sound", 1) == 0)
        {
            _snapShotsMain[(int)MainMenuManager.Audio_States.Mute].TransitionTo(0.0f);
        }
        else if (PlayerPrefs.GetInt("Music", 1) == 0)
        {
            _snapShotsMain[(int)MainMenuManager.Audio_States.Music_Mute].TransitionTo(0.0f);
        }
        else if (PlayerPrefs.GetInt("Sound", 1) == 0)
        {
            _snapShotsMain[(int)MainMenuManager.Audio_States.Sound_Mute].TransitionTo(0.0f);
        }
        else
        {
            _snapShotsMain[(int)MainMenuManager.Audio_States.Normal].TransitionTo(0.0f);
        }
    }
}
