/*
 * Central set of audio sources that other gameplay code reaches through the static
 * _fpsAudioManager field, which is assigned in Start. Until then that field stays at its initial
 * null value. Footsteps and shots use PlayOneShot, so they overlap. Generic and reload sounds
 * replace the clip on the shared near source, so starting one cuts off the other.
 */
using UnityEngine;

public class FPSAudioManager : MonoBehaviour {

    public static FPSAudioManager _fpsAudioManager = null;

    [Header("Audio Source References")]

    [SerializeField]
    AudioSource _footStepsAudioSource;

    [SerializeField]
    AudioSource _breathAudioSource;

    [SerializeField]
    AudioSource _weaponNearSource;

    [SerializeField]
    AudioSource _weaponFarSource;

    [SerializeField]
    AudioSource _loopingAudioSource;

    [SerializeField]
    AudioSource _actionCameraSource;

	void Start () 
    {
        _fpsAudioManager = this;	
	}

    #region Can Called Method Class FPS AudioManager.

    /// <summary>
    /// Setting volume changes the level of the whole footstep source, including any one-shot still
    /// playing on it.
    /// </summary>
    public void playFootStepSound(AudioClip _localClip, float _volume)
    {
        _footStepsAudioSource.volume = _volume;
        _footStepsAudioSource.PlayOneShot(_localClip);
    }

    public void playGenericSound(AudioClip _localClip, float _volume)
    {
        _weaponNearSource.clip = _localClip;
        _weaponNearSource.volume = _volume;
        _weaponNearSource.Play();
    }

    /// <summary>
    /// Uses the same near source as playGenericSound, so StopReload also stops a generic sound that
    /// is playing.
    /// </summary>
    public void PlayReloadSound(AudioClip _localClip, float _volume)
    {
        _weaponNearSource.clip = _localClip;
        _weaponNearSource.volume = _volume;
        _weaponNearSource.Play();
    }

    public void StopReload()
    {
        _weaponNearSource.Stop();
    }

    /// <summary>
    /// The volume is passed per shot as a scale, so overlapping shots keep their own levels.
    /// </summary>
    public void PlayShot(AudioClip _localAudioClip, float _localVolume)
    {
        _weaponFarSource.PlayOneShot(_localAudioClip, _localVolume);
    }

    public void PlayLoopingClip(AudioClip _localAudioClip, float _localVolume)
    {
        _loopingAudioSource.clip = _localAudioClip;
        _loopingAudioSource.volume = _localVolume;
        _loopingAudioSource.Play();
    }

    public void StopLoopingSound()
    {
        _loopingAudioSource.Stop();
    }

    /// <summary>
    /// Stops only the looping source; the other sources keep playing.
    /// </summary>
    public void StopAll()
    {
        _loopingAudioSource.Stop();

    }

    /// <summary>
    /// Plays on a dedicated source whose loop flag is set on each call, so a later non-looping call
    /// turns looping back off.
    /// </summary>
    public void PlayerKillCameraSound(AudioClip _clip,bool _isLoop,float _volume)
    {
        _actionCameraSource.clip = _clip;
        _actionCameraSource.volume = _volume;
        _actionCameraSource.loop = _isLoop;
        _actionCameraSource.Play();
    }

    public void stopKillCameraSound()
    {
        _actionCameraSource.Stop();
    }

    #endregion End Called Method's
}
