using UnityEngine;

/// <summary>
/// The footstep sounds of one surface and their volume per movement state.
/// </summary>
[System.Serializable]
public class Footstep
{
	public AudioClip[] _localAudioClipsArray;
	public float _walkingVolume;
	public float _runningVolume;
	public float _crouchingVolume;
}
