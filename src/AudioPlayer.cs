/*
 * Runs a timed intro. Start schedules three independent delayed calls: one plays this object's
 * AudioSource, one starts a tween while activating the listed objects, and one starts a second
 * tween. loadScene replaces every open scene with the build-index 1 scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System;

public class AudioPlayer : MonoBehaviour 
{
	[SerializeField]
	private GameObject[] _objectsToEnable;
	[SerializeField]
	private TweenAlpha _animation;
	[SerializeField]
	private TweenAlpha _fadeIn;
	[SerializeField]
	private float _enableTimeLength;
	[SerializeField]
	private float _fadeInPlayTime;
	[SerializeField]
	private float _audioPlayerTimeLength;

	// Use this for initialization
	void Start () 
	{
		// Invoke finds these methods by name, so renaming one silently drops that step, and each
		// delay is counted in seconds.
		Invoke("playAudioSource" , _audioPlayerTimeLength);
		Invoke ("enableObjects" , _enableTimeLength);
		Invoke ("playFadeIn" , _fadeInPlayTime);

	}

	private void playAudioSource()
	{
		gameObject.GetComponent<AudioSource> ().Play ();

	}

	private void enableObjects()
	{
		_animation.PlayForward();
		foreach(GameObject _eachObject in _objectsToEnable)
		{
			_eachObject.SetActive (true);
		}
	}

	private void playFadeIn()
	{
		_fadeIn.PlayForward ();
	}

	public void loadScene()
	{
		SceneManager.LoadScene (1,LoadSceneMode.Single);
		Debug.Log("Loading Scene");

	}
}
