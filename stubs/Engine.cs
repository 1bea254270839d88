// Stand-in for the Unity engine's services: Time, Input, Screen, Application, Debug, PlayerPrefs,
// Camera, legacy Animation, audio sources and clips, particles, sprites, textures and the immediate
// GUI. Plain: nothing is drawn or heard; what a job reads back is kept.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static float _deltaTime, _timeScale = 1f;

		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Fixed at 0.02 s with no setter, while Unity lets scripts change Time.fixedDeltaTime.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float deltaTime { get { return Host.inFixedStep ? fixedDeltaTime : _deltaTime; } }
		public static float timeScale { get { return _timeScale; } set { _timeScale = Math.Max(0f, value); } }

		internal static void Advance(float frame)
		{
			unscaledDeltaTime = frame;
			unscaledTime += frame;
			_deltaTime = frame * _timeScale;
			time += _deltaTime;
		}

		internal static void Reset() { time = unscaledTime = unscaledDeltaTime = _deltaTime = 0f; _timeScale = 1f; }
	}

	public enum KeyCode { Space, C, R, Escape, LeftShift, Mouse0, Mouse1 }
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> next = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static readonly List<Touch> nextTouches = new List<Touch>(), touches = new List<Touch>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Vector3 nextMouse;
		static bool nextClick, click;

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		/// <summary>
		/// GetKey and GetKeyDown answer alike here: a key counts as down only in the frame after
		/// PressKey and is cleared at that frame's end, so holding a key means pressing it again
		/// every frame, whereas in Unity GetKey stays true while the key is held and GetKeyDown is
		/// true only in its first frame.
		/// </summary>
		public static bool GetKey(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// Only button 0 is ever reported pressed here, while Unity also answers for the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && click; }

		/// <summary>Host side: a key pressed during the next frame.</summary>
		public static void PressKey(KeyCode key) { next.Add(key); }
		/// <summary>Host side: a touch during the next frame.</summary>
		public static void AddTouch(TouchPhase phase, Vector2 position, Vector2 delta) { nextTouches.Add(new Touch { phase = phase, position = position, deltaPosition = delta }); }
		/// <summary>Host side: the left mouse button pressed at a screen point during the next frame.</summary>
		public static void Click(Vector3 screenPoint) { nextMouse = screenPoint; nextClick = true; next.Add(KeyCode.Mouse0); }
		/// <summary>Host side: an axis held until it is set again.</summary>
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		internal static void BeginFrame()
		{
			down.UnionWith(next);
			touches.AddRange(nextTouches);
			click = nextClick;
			if (nextClick)
				mousePosition = nextMouse;
			next.Clear(); nextTouches.Clear(); nextClick = false;
		}

		internal static void EndFrame() { down.Clear(); touches.Clear(); click = false; }

		internal static void Reset()
		{
			EndFrame();
			next.Clear(); nextTouches.Clear(); axes.Clear(); nextClick = false;
			mousePosition = Vector3.zero;
		}
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1280 by 720 pixels, whereas Unity reports the real window or
		/// device size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		public static bool isEditor { get; set; }
		public static RuntimePlatform platform { get; set; }
		public static void OpenURL(string url) { Host.Print("Open URL: " + url); }
		public static void Quit() { Host.quitting = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Host.Print("Error: " + message); }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		/// <summary>Writes the prefs to Host.PrefsFile, one "type key value" line each.</summary>
		public static void Save()
		{
			if (Host.PrefsFile != null)
				File.WriteAllLines(Host.PrefsFile, values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		/// <summary>Host side: reads what Save wrote.</summary>
		public static void Load(string file)
		{
			foreach (string[] l in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(l => l.Length == 3))
				values[l[1]] = l[0] == "i" ? int.Parse(l[2], CultureInfo.InvariantCulture) : l[0] == "f" ? float.Parse(l[2], CultureInfo.InvariantCulture) : (object)l[2];
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float[] layerCullDistances = new float[32];
		public bool layerCullSpherical;

		// The tangent of half the vertical field of view, and the screen's width over its height.
		float tan { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }
		float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// The ray starts at the camera's own position, whereas Unity starts it on the near
		/// clipping plane.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3((2f * position.x / Screen.width - 1f) * tan * aspect, (2f * position.y / Screen.height - 1f) * tan, 1f);
			return new Ray(transform.position, transform.rotation * local);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((l.x / (l.z * tan * aspect) + 1f) / 2f * Screen.width, (l.y / (l.z * tan) + 1f) / 2f * Screen.height, l.z);
		}
	}

	public class AnimationClip : Object
	{
		public float length { get; }
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f, time, length;
	}

	/// <summary>The legacy Animation component: clip states by name; nothing moves.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }
		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { name = newName, length = clip.length }; }
		public bool Play(string name) { return states.ContainsKey(name); }
		public void Stop() { }
	}

	public class AudioClip : Object
	{
		public float length { get; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		float until = -1f;

		/// <summary>True while the clip or a one-shot still sounds (looping clips until Stop).</summary>
		public bool isPlaying { get { return until > Time.unscaledTime && gameObject.activeInHierarchy; } }

		public void Play() { until = clip == null ? -1f : loop ? float.MaxValue : Time.unscaledTime + clip.length; }
		public void Stop() { until = -1f; }
		public void PlayOneShot(AudioClip shot, float volumeScale = 1f) { until = Math.Max(until, Time.unscaledTime + shot.length); }
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(string name) { this.name = name; }
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static void DrawTexture(Rect position, Texture image) { Host.Draws.Add((position, image, color)); }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerSnapshot : Object
	{
		/// <summary>The snapshot the mixer moved to last.</summary>
		public static AudioMixerSnapshot current { get; internal set; }

		public AudioMixerSnapshot(string name) { this.name = name; }
		/// <summary>
		/// The snapshot becomes current at once and timeToReach is ignored, whereas Unity blends
		/// the mixer toward it over that many seconds.
		/// </summary>
		public void TransitionTo(float timeToReach) { current = this; }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { Host.sceneToLoad = sceneBuildIndex; }

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var operation = new AsyncOperation { sceneName = sceneName };
			Host.loads.Add(operation);
			return operation;
		}
	}
}

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		public bool allowSceneActivation { get; set; } = true;
	}
}
