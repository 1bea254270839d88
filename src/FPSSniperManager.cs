/*
 * Holds per-level sniper magazine settings and drives the sniper scope: the zoom level sets the
 * scope camera's field of view and a magnification label, and the draw, zoom and breathing clips
 * are played through FPSAudioManager or handed out. Awake stores the instance in a static field,
 * so other code reaches it through _sniperManager.
 */
using UnityEngine;

[System.Serializable]
public class SniperSettingsPerLevel{
	public int _magzineSize;
	public int _availableMagzine;
}

public class FPSSniperManager : MonoBehaviour {

	[SerializeField]
	[Header("Sniper Settings Per Level")]
	private SniperSettingsPerLevel[] _sniperSettings;
	[Header("Sniper Scope References && Settings")]
	[SerializeField]
	private Camera               _sniperScopeCamera;
	[SerializeField]
	private UISlider               _sniperScopeSlider;
	[SerializeField]
	private float                _minZoomLevel = 1.0f;
	[SerializeField]
	private float                _maxZoomLevel = 5.0f;
	[SerializeField]
	[Header("Sniper UI References")]
	private UILabel              _sniperZoomLevelText;

	[SerializeField]
	[Header("Audio Clips")]
	private AudioClip    _genericDraw;
	[SerializeField]
	private AudioClip    _sniperZoomClip;
	[SerializeField]
	private AudioClip    _breathingSound;


	public static FPSSniperManager _sniperManager;

	void Awake(){
		_sniperManager = this;
	}

	/// <summary>
	/// Indexed by Gamemanager._currentLevel, which must be in range.
	/// </summary>
	public SniperSettingsPerLevel getSniperSettings{get{return _sniperSettings[Gamemanager._currentLevel];}}

	/// <summary>
	/// The parameters hide the serialized zoom fields. Field of view is (_maxZoomLevel + 1) -
	/// _zoomLevel, so with max 5, zoom 5 gives 1 and zoom 1 gives 5.
	/// </summary>
	public void SniperScope(float _zoomLevel,float _minZoomLevel = 1.0f,float _maxZoomLevel = 5.0f){
		SetSniperScopeLevelText(_zoomLevel);
		float _invertedZoomValue          = ((_maxZoomLevel+1.0f) - _zoomLevel);
		_sniperScopeCamera.fieldOfView    = _invertedZoomValue;
		SniperScopeSound(0.3f);
	}

	public float setSniperScopeValue{set{_sniperScopeSlider.value = value;}}


	public void SetSniperScopeLevelText(float _value){
		_sniperZoomLevelText.text = ((int)_value).ToString() + "X";
	}

	public void SniperAimingSound(float _volume = 1.0f){
		FPSAudioManager._fpsAudioManager.playGenericSound(_genericDraw, _volume);
	}

	public void SniperScopeSound(float _volume = 1.0f){
		FPSAudioManager._fpsAudioManager.playGenericSound(_sniperZoomClip, _volume);
	}

	public AudioClip getBreathingClip{get{return _breathingSound;}}

	/// <summary>
	/// Only resets the label, which then reads "0X".
	/// </summary>
	public void resetSniperVariables(){
		SetSniperScopeLevelText(0);
	}
}
