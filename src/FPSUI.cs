/*
 * Draws a crosshair with immediate-mode GUI on each OnGUI call, sizing it from the screen height
 * and a UI scale. The public setters choose its visibility, style, colour and spread. The circle,
 * cross and point styles each use their own texture, and nothing is drawn while _showCrossHair is
 * false.
 */
using UnityEngine;

public class FPSUI : MonoBehaviour {

	[SerializeField]
	[Header("Cross Hairs")]
	private bool _showCrossHair;
	[SerializeField]
	private CrossHairs  _crossHairStyle;
	[SerializeField]
	private Texture2D   _pointCrossHairTexture;
	[SerializeField]
	private Texture2D   _defacultCrossHairTexture;
	[SerializeField]
	private Texture2D   _circleCrossHairTexture;
	/// <summary>
	/// Not serialized; set only through SetCrossHairColor.
	/// </summary>
	private Color       _crossHairColor;
	[SerializeField]
	private float       _crossHairSpreadFactor = 1.0f;

	[SerializeField]
	[Header("Demage Indicators")]
	private Texture2D _circularIndicator;
	[SerializeField]
	private Texture2D _demageIndicator;

	[Header("UI Scale Settings")]
	[Range(0.5f,1.5f)]
	[SerializeField]
	private float     _uiScale = 1.0f;

	void OnGUI(){

		// Base size in pixels: a 720-pixel-high screen with _uiScale 1 gives 720 / 7.2 / 1 = 100,
		// while _uiScale 1.5 gives 200, clamped to 150.
		float _localUIScaleFactor   = Mathf.Clamp(((Screen.height / 7.2f) / (2.0f - _uiScale)), 50.0f, 150.0f);
		OnRenderCrossHair(_localUIScaleFactor);
	}

	void OnRenderCrossHair(float _localUIScaleFactor){
		if (_showCrossHair == true){
			GUI.color =_crossHairColor;			
			// At factor 100 the thickness scale clamps from 0.1 to 0.02 and the length scale is
			// about 0.12, giving bars about 12 by 2 pixels.
			float _crossTexHeightScale = Mathf.Clamp((_localUIScaleFactor / 1000.0f), 0.01f, 0.02f);
			float _crossTexWidthScale  = _localUIScaleFactor / 833.3f;
			if (_crossHairStyle == CrossHairs.Circle){
				// At factor 100 and spread 1 the circle is 128 pixels across, centred on the
				// screen and growing with spread.
				float _circleCrossHairScaleFactor = 1.28f;
				GUI.DrawTexture(new Rect((Screen.width / 2.0f) - (_localUIScaleFactor * _circleCrossHairScaleFactor / 2.0f * _crossHairSpreadFactor) 
				                         ,(Screen.height / 2.0f) - (_localUIScaleFactor * _circleCrossHairScaleFactor / 2.0f * _crossHairSpreadFactor) 
				                         ,_localUIScaleFactor * _circleCrossHairScaleFactor * _crossHairSpreadFactor 
				                         ,_localUIScaleFactor * _circleCrossHairScaleFactor * _crossHairSpreadFactor)
				                ,_circleCrossHairTexture);
			} else if (_crossHairStyle == CrossHairs.Cross){
				// Four bars: the left and right bars are horizontal, with their centres factor *
				// spread pixels either side of the screen centre, for example 100 pixels at factor
				// 100 and spread 1; the top and bottom bars swap width and height to stand
				// vertical.
				GUI.DrawTexture(new Rect((Screen.width / 2.0f) - (_localUIScaleFactor * _crossTexWidthScale/2.0f) - (_localUIScaleFactor * _crossHairSpreadFactor) 
				                         ,(Screen.height / 2.0f) -  (_localUIScaleFactor * _crossTexHeightScale/2.0f) 
				                         ,_localUIScaleFactor * _crossTexWidthScale 
				                         ,_localUIScaleFactor * _crossTexHeightScale)
				                ,_defacultCrossHairTexture);
				
				GUI.DrawTexture(new Rect((Screen.width / 2.0f) - (_localUIScaleFactor * _crossTexWidthScale/2.0f) + (_localUIScaleFactor * _crossHairSpreadFactor) 
				                         ,(Screen.height / 2.0f) -  (_localUIScaleFactor * _crossTexHeightScale/2.0f) 
				                         ,_localUIScaleFactor * _crossTexWidthScale 
				                         ,_localUIScaleFactor * _crossTexHeightScale)
				                ,_defacultCrossHairTexture);
				
				GUI.DrawTexture(new Rect((Screen.width / 2.0f) - (_localUIScaleFactor * _crossTexHeightScale/2.0f) 
				                         ,(Screen.height / 2.0f) - (_localUIScaleFactor * _crossTexWidthScale/2.0f) - (_localUIScaleFactor * _crossHairSpreadFactor)
				                         ,_localUIScaleFactor * _crossTexHeightScale
				                         ,_localUIScaleFactor * _crossTexWidthScale)
				                ,_defacultCrossHairTexture);			
				
				GUI.DrawTexture(new Rect((Screen.width / 2.0f) - (_localUIScaleFactor * _crossTexHeightScale/2.0f)
				                         ,(Screen.height / 2.0f) - (_localUIScaleFactor * _crossTexWidthScale/2.0f) + (_localUIScaleFactor * _crossHairSpreadFactor)
				                         ,_localUIScaleFactor * _crossTexHeightScale 
				                         ,_localUIScaleFactor * _crossTexWidthScale)
				                ,_defacultCrossHairTexture);


			} else if (_crossHairStyle == CrossHairs.Point){
				// At factor 100 the point is 7.5 pixels square.
				float _pointCrossHairScaleFactor = 0.075f;
				GUI.DrawTexture(new Rect((Screen.width / 2.0f) - (_localUIScaleFactor * _pointCrossHairScaleFactor / 2.0f) 
				                         ,(Screen.height / 2.0f) - (_localUIScaleFactor * _pointCrossHairScaleFactor / 2.0f) 
				                         ,_localUIScaleFactor * _pointCrossHairScaleFactor 
				                         ,_localUIScaleFactor * _pointCrossHairScaleFactor)
				                ,_pointCrossHairTexture);
			}
		}
	}

	public void ShowCrossHair(bool _status){
		_showCrossHair = _status;
	}

	public void SetCrossHairType(CrossHairs _crossStyle){
		_crossHairStyle = _crossStyle;
	}

	public void SetCrossHairColor(Color _localColor){
		_crossHairColor = _localColor;
	}

	/// <summary>
	/// Stores the input times 1.5, clamped to 0.15..1.5, so 0.5 gives 0.75 and 2 gives 1.5. The
	/// check compares the raw input with the stored, already scaled factor.
	/// </summary>
	public void SetCrossSpread(float _spreadAmmount){
		if (_crossHairSpreadFactor != _spreadAmmount){
			_crossHairSpreadFactor = Mathf.Clamp((_spreadAmmount * 1.5f), 0.15f, 1.5f);
		}
	}
}
