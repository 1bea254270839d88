// Stand-in for NGUI, an asset-store UI kit: labels, sprites, sliders with their onChange list,
// buttons and the alpha and rotation tweens. Nothing is drawn; the values are kept.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback callback;

	public EventDelegate(Callback call) { callback = call; }

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
			d.callback();
	}
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISpriteData
{
	public string name;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public Color color = Color.white;

	/// <summary>The atlas entry of the current sprite.</summary>
	public UISpriteData GetAtlasSprite() { return new UISpriteData { name = spriteName }; }
}

public class UIButton : MonoBehaviour
{
	public string normalSprite;
}

public class UISlider : MonoBehaviour
{
	float _value = 1f;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	/// <summary>0..1; a change runs the onChange list.</summary>
	public float value
	{
		get { return _value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == _value)
				return;
			_value = v;
			EventDelegate.Execute(onChange);
		}
	}
}

/// <summary>Plays over its duration in real time once PlayForward is called, then runs onFinished.</summary>
public class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public float tweenFactor { get; private set; }
	bool playing;

	public void PlayForward()
	{
		enabled = true;
		playing = true;
	}

	public void ResetToBeginning() { tweenFactor = 0f; }

	void Update()
	{
		if (!playing)
			return;
		tweenFactor = Mathf.Clamp01(tweenFactor + (duration > 0f ? Time.unscaledDeltaTime / duration : 1f));
		if (tweenFactor < 1f)
			return;
		playing = false;
		EventDelegate.Execute(onFinished);
	}
}

public class TweenAlpha : UITweener { }

public class TweenRotation : UITweener { }
