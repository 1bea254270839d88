/*
 * Plays footstep sounds on request, limited to one step per step length for the current move
 * state. footStepsProcessing picks the step length from the controller's move state and starts a
 * coroutine. A shared _canPlayTrack flag lets only one step through, then blocks further steps
 * until the wait ends. The sound set is chosen by raycasting down and matching the hit collider's
 * tag against _surfaces. That index selects an entry in _footstepTypes for both the volume and the
 * clip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;   //Needed for the List Class.

public class FPSFootsteps : MonoBehaviour
{
    [Header("General References")]

    [SerializeField]
    FPS_Control _localFPSControl;

    [SerializeField]
    FPSAudioManager _localAudioManager;

    /// <summary>
    /// List order defines the surface index, so _footstepTypes must be arranged in the same order.
    /// For example, a tag of "Metal" gives index 2 and uses _footstepTypes[2].
    /// </summary>
    List<string> _surfaces = new List<string>{
        "Generic","Concrete","Metal","Gravel","Wood"
    };

    [SerializeField]
    [Header("General Footsteps Types")]
    Footstep[] _footstepTypes;

    [Header("General Footsteps Settings")]

    [SerializeField]
    LayerMask _footstepLayering;

    [SerializeField]
    [Range(0.0f,5.0f)]
    float _walkingStepLength;

    [SerializeField]
    [Range(0.0f, 5.0f)]
    float _runningStepLength;

    [Range(0.0f,5.0f)]
    [SerializeField]
    float _crouchingStepLenght;

    [SerializeField]
    bool _getSurfaceType;

    bool _canPlayTrack = true;

    #region Can Be Called Method Classes

    /// <summary>
    /// May be called every frame; coroutines started while a step is pending see _canPlayTrack
    /// false and end at once. Any other move state plays nothing.
    /// </summary>
    public void footStepsProcessing()
    {
        if (_localFPSControl._moveState == MoveStates.Walking)
        {
            StartCoroutine(playFootStepsSound(_walkingStepLength, MoveStates.Walking));
        }
        else if (_localFPSControl._moveState == MoveStates.Running)
        {
            StartCoroutine(playFootStepsSound(_runningStepLength, MoveStates.Running));
        }
        else if (_localFPSControl._moveState == MoveStates.Crouched)
        {
            StartCoroutine(playFootStepsSound(_crouchingStepLenght, MoveStates.Crouched));
        }
    }

    #endregion End Called Methods. 

    #region Coroutine to Play Footstep sounds

    IEnumerator playFootStepsSound(float _stepLength, MoveStates _localState)
    {
        if (_canPlayTrack)
        {
            int _localSurfaceIndex = 0;

            // With surface detection off, the index stays 0 and the first footstep entry is always
            // used. With it on, a missing hit or an unlisted tag returns -1, which also falls back
            // to 0.
            if (_getSurfaceType)
            {
                _localSurfaceIndex = getSurfaceTypeIndex();

                if (_localSurfaceIndex < 0)
                {
                    _localSurfaceIndex = 0;
                }
            }

            float _localVolume = volumeLevelToUse(_localSurfaceIndex, _localState);

            AudioClip _localAudioClip = audioClipToPlay(_localSurfaceIndex);

            _localAudioManager.playFootStepSound(_localAudioClip, _localVolume);

            // Cleared before the wait and set again after it, so exactly one step plays per step
            // length even if many coroutines are started.
            _canPlayTrack = false;

            yield return new WaitForSeconds(_stepLength);

            _canPlayTrack = true;
        }
    }

    #endregion End Coroutine to PlayFootstepSounds.

    #region Private Functions

    int getSurfaceTypeIndex()
    {
        RaycastHit _localHit = new RaycastHit();

        // Casts 10 units straight down from this object against only the layers in
        // _footstepLayering.
        if (Physics.Raycast(transform.position, -Vector3.up, out _localHit, 10, _footstepLayering))
        {
            return _surfaces.IndexOf(_localHit.collider.tag);
        }
        else
        {
            return -1;
        }
    }

    float volumeLevelToUse(int _surfaceIndex, MoveStates _localMovementStates)
    {
        Footstep _currentFootstep = _footstepTypes[_surfaceIndex];
        float _volumeLevel = 0;

        // Move states other than the three listed give a volume of 0.
        if (_localMovementStates == MoveStates.Walking)
        {
            _volumeLevel = _currentFootstep._walkingVolume;
        }
        else if (_localMovementStates == MoveStates.Running)
        {
            _volumeLevel = _currentFootstep._runningVolume;
        }
        else if (_localMovementStates == MoveStates.Crouched)
        {
            _volumeLevel = _currentFootstep._crouchingVolume;
        }


        return _volumeLevel;
    }

    AudioClip audioClipToPlay(int _surfaceIndex)
    {
        Footstep _currentStep = _footstepTypes[_surfaceIndex];
        // The integer Random.Range excludes its upper bound, so any clip in the array can be
        // picked and the index stays in range.
        return _currentStep._localAudioClipsArray[Random.Range(0, _currentStep._localAudioClipsArray.Length)];
    }

    #endregion End Private Functions
}
