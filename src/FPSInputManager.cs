/*
 * Wraps player input for two modes. In PC mode the properties poll keys and Unity input axes
 * directly. In the other mode they return flags and touch deltas set by mobile UI callbacks and by
 * Update, and movement comes from the cross-platform input manager. Crouch and jump read the
 * keyboard in both modes. OnEnable reads touch sensitivity from the game manager's slider and
 * builds a centered screen strip for look input. Sniper zoom buttons and a slider route through
 * FPSSniperManager and FPSAudioManager.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

//CROSS PLATFORM INPUT IS FOR ANDROID AND iOS !!!
public class FPSInputManager : MonoBehaviour
{
    #region Variable De-Clarations

    [Header("Input Mode")]
    [SerializeField]
    InputMode _fpsInputMode;

    [Header("Player Key")]
    [SerializeField]
    KeyCode _crouchingKey = KeyCode.C;

    [SerializeField]
    KeyCode _jumpingKey = KeyCode.Space;

    [SerializeField]
    KeyCode _runningKey = KeyCode.LeftShift;

    [SerializeField]
    KeyCode _shootingKey = KeyCode.Mouse0;

    [SerializeField]
    KeyCode _aimingKey = KeyCode.Mouse1;

    [SerializeField]
    KeyCode _reloadKey = KeyCode.R;

    Vector2 _deltaTouch = Vector2.zero;

    [Range(0,1)]
    [Header("Touch Output Senstivity")]
    [SerializeField]
    float _touchSenstivity;

    [SerializeField]
    [Range(0, 1)]
    float _touchAreaInPercentage;
    /// <summary>
    /// Flags written by the mobile UI callbacks and returned by the properties in non-PC mode; they
    /// stay set until a UI callback or a property setter changes them.
    /// </summary>
    bool _aiming, _shot, _reload, _run, _touch, _touchAreaClicked;
    bool  _nativeAiming;

    Rect _touchRect;

    #endregion End Variable Declarations

    #region Mobile Input Settings

    void OnEnable()
    {
        _touchSenstivity = Gamemanager._gameManagerInstance._touchSenstivitySlider.value;
        setTouchRect();
	}

    void setTouchRect()
    {
        // Builds a full-height strip centered horizontally. Example: width 1920 and 0.5 gives x =
        // 960 - 480 = 480 and width 960.
        float _touchPosition = (Screen.width / 2f) - (Screen.width * _touchAreaInPercentage) / 2;
        _touchRect = new Rect(new Vector2(_touchPosition, 0), new Vector2(Screen.width * _touchAreaInPercentage, Screen.height));
    }

    public Vector2 GetMovementInput()
    {
        Vector2 input = new Vector2();

        if (_fpsInputMode == InputMode.PC)
        {
            input.x = Input.GetAxis("Horizontal");
            input.y = Input.GetAxis("Vertical");
        }
        else
        {
            input.x = CrossPlatformInputManager.GetAxis("Horizontal");
            input.y = CrossPlatformInputManager.GetAxis("Vertical");
        }

        return input;
    }

    #endregion End Input Settings

    #region Return Methods
    public bool isRunning
    {
        get
        {
            // In non-PC mode running is a toggle flipped by OnRun rather than a held key.
            return _fpsInputMode == InputMode.PC ? Input.GetKey(_runningKey) : _run;
        }
    }

    public bool isCrouching
    {
        get
        {
            return Input.GetKeyDown(_crouchingKey);
        }
    }

    public bool isJumping
    {
        get
        {
            return Input.GetKeyDown(_jumpingKey);
        }
    }

    public float MouseX
    {
        get
        {
            // In non-PC mode look input is the per-frame touch delta stored by Update.
            return _fpsInputMode == InputMode.PC ? Input.GetAxis("Mouse X") : _deltaTouch.x;
        }
    }

    public float MouseY
    {
        get
        {
            return _fpsInputMode == InputMode.PC ? Input.GetAxis("Mouse Y") : _deltaTouch.y;
        }
    }
    public bool IsShootingAuto
    {
        get
        {
            return _fpsInputMode == InputMode.PC ? false : false;
        }
    }

    public bool IsShootingNormal
    {
        get
        {
            return _fpsInputMode == InputMode.PC ? Input.GetKeyDown(_shootingKey) : _shot;
        }
        set
        {
            _shot = value;
        }
    }

    public bool IsReloaded
    {
        get
        {
            return _fpsInputMode == InputMode.PC ? Input.GetKeyDown(_reloadKey): _reload;
        }

        set
        {
            _reload = value;
        }
         
    }

    public bool IsAiming
    {
        get
        {
            return _fpsInputMode == InputMode.PC ? Input.GetKeyDown(_aimingKey) : _aiming;
        }
        set
        {
            _aiming = value;
        }
    }
    #endregion End Return Methods

    #region This Function Is Only Called By the Mobile ui and can handle all mobile related input.

    public void OnAiming()
    {
        _aiming = true;
        // Each call flips _nativeAiming, while _aiming is only ever set to true here.
        _nativeAiming = _nativeAiming ? false : true;
    }

    public void OnShootingDown()
    {
        _shot = true;
    }

    public void OnShootingUp()
    {
        _shot = false;
    }

    public void OnShot()
    {
        // Outside scoped aiming, a shot press sets the scope value to 0.2 instead of firing;
        // firing happens only while scoped.
        if (!_nativeAiming)
        {
            FPSSniperManager._sniperManager.setSniperScopeValue = 0.2f;
        }
        else
        {
            _shot = true;
        }
        
    }

    public void OnReload()
    {
        _reload = true;
    }

    public void OnRun()
    {
        _run = _run ? false : true;
    }

    public void OnTouchDown()
    {
        _touch = true;
    }

    public void OnTouchUp()
    {
        _touch = false;
    }

    public void ResetVariablesOnReloading()
    {
        _nativeAiming = false;
        FPSSniperManager._sniperManager.setSniperScopeValue = 0;
    }

    public void SniperScopeManager(UISlider _localSlider)
    {
        // When not yet scoped and the slider is above 0, this enters aiming, which sets
        // _nativeAiming true, and starts the breathing loop. It then calls itself once, and that
        // call takes the else branch.
        if (!_nativeAiming && _localSlider.value > 0)
        {
            OnAiming();
            FPSAudioManager._fpsAudioManager.PlayLoopingClip(FPSSniperManager._sniperManager.getBreathingClip, 0.8f);
            SniperScopeManager(_localSlider); 
        }
        else
        {
            // Only slider values equal to 0.2, 0.4, 0.6, 0.8 or 1 map to zoom levels 1 through 5.
            // Any other value while scoped, such as 0, toggles aiming off and stops the looping
            // breath.
            if (_localSlider.value == 0.2f)
            {
                FPSSniperManager._sniperManager.SniperScope(1, 1, 5);
            }
            else if (_localSlider.value == 0.4f)
            {
                FPSSniperManager._sniperManager.SniperScope(2, 1, 5);

            }
            else if (_localSlider.value == 0.6f)
            {
                FPSSniperManager._sniperManager.SniperScope(3, 1, 5);

            }
            else if (_localSlider.value == 0.8f)
            {
                FPSSniperManager._sniperManager.SniperScope(4, 1, 5);

            }
            else if (_localSlider.value == 1f)
            {
                FPSSniperManager._sniperManager.SniperScope(5, 1, 5);

            }
            else if (_nativeAiming)
            {
                OnAiming();
                FPSAudioManager._fpsAudioManager.StopLoopingSound();
            }

            // The level text is the slider value times 10; for example, 0.4 shows 4.
            FPSSniperManager._sniperManager.SetSniperScopeLevelText(_localSlider.value * 10);
        }

    }

    #endregion End mobile related input called by the mobile ui.

    #region Touch pad input.

    public void OnDragStarted()
    {
        _deltaTouch = Vector2.zero;   
    }

    public void OnDragEnded()
    {
        _deltaTouch = Vector2.zero;
    }

    void Update()
    {
        // Only the first touch is read. A Moved phase inside the strip gives the scaled delta, and
        // Began, Stationary and Ended give zero. A Canceled phase, or having no touches at all,
        // keeps the previous value.
        if (Input.touchCount > 0) 
        {
            Touch _localTouch = Input.GetTouch(0);
            if (_touchRect.Contains(_localTouch.position))
            {

                switch (_localTouch.phase)
                {
                    case TouchPhase.Began:
                        _deltaTouch = Vector3.zero;
                        break;
                    case TouchPhase.Moved:
                        _deltaTouch = _localTouch.deltaPosition * _touchSenstivity;
                        break;
                    case TouchPhase.Stationary:
                        _deltaTouch = Vector3.zero;
                        break;
                    case TouchPhase.Ended:
                        _deltaTouch = Vector3.zero;
                        break;
                    default:
                        break;
                }

            }
            else
            {
                _deltaTouch = Vector2.zero;
            }
        }
    }

    #endregion  End Touch pad Related Input

    public void OnSenstivityValueChanged()
    {
        _touchSenstivity = Gamemanager._gameManagerInstance._touchSenstivitySlider.value;

        // Stores the new sensitivity under the "Gameplay Senstivity" key so it persists between
        // sessions.
        PlayerPrefs.SetFloat("Gameplay Senstivity", _touchSenstivity);
    }

}
