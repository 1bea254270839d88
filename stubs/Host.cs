// Stand-in for the Unity player loop. Host is this stand-in's own class (not a Unity name): the
// program that plays Unity's part registers scene builders, loads scenes, runs frames of simulated
// time (1/60 s each), sets the input of the next frame and resets everything for a test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(float due, Action act)> timers = new List<(float, Action)>();
		static readonly List<Component> waking = new List<Component>();
		static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static List<Action> nextFrame = new List<Action>();
		static int holding;
		internal static int? sceneToLoad;
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static bool quitting, inFixedStep;
		static float fixedTime;

		/// <summary>Every line Debug.Log, print, OpenURL and the other stand-ins wrote.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>The GUI.DrawTexture calls of the last frame.</summary>
		public static readonly List<(Rect rect, Texture texture, Color color)> Draws = new List<(Rect, Texture, Color)>();
		/// <summary>The file PlayerPrefs.Save writes; null keeps the prefs in memory only.</summary>
		public static string PrefsFile;
		public static bool Quit { get; private set; }
		public static int FrameCount { get; private set; }
		public static int Scene { get; private set; } = -1;

		public static void RegisterScene(int index, string name, Action build) { scenes[index] = (name, build); }
		internal static int SceneIndex(string name) { return scenes.First(s => s.Value.name == name).Key; }

		/// <summary>Clears every object, pref, timer, input and ad state, as a fresh start does.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects.ToList())
				Destroy(o);
			objects.Clear(); components.Clear(); coroutines.Clear(); timers.Clear(); waking.Clear(); nextFrame.Clear();
			Log.Clear(); Draws.Clear(); loads.Clear(); PlayerPrefs.values.Clear();
			holding = 0; sceneToLoad = null; quitting = Quit = false; FrameCount = 0; Scene = -1; fixedTime = 0f; PrefsFile = null;
			Time.Reset(); Input.Reset(); Random.Reset(); Application.isEditor = false; Application.platform = RuntimePlatform.LinuxPlayer;
			GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
			Advertisements.Advertisement.isInitialized = Advertisements.Advertisement.ready = false;
			Heyzap.HZInterstitialAd.available = false;
			Audio.AudioMixerSnapshot.current = null;
		}

		/// <summary>Unloads every object not kept by DontDestroyOnLoad and builds the scene.</summary>
		public static void LoadScene(int index)
		{
			sceneToLoad = null;
			loads.Clear();
			foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
				Destroy(o);
			Scene = index;
			Hold(scenes[index].build);
		}

		/// <summary>Runs frames for the given seconds of unscaled game time.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60f); i > 0 && !Quit; i--)
				Frame();
		}

		public static void Frame()
		{
			AsyncOperation ready = loads.FirstOrDefault(l => l.allowSceneActivation);
			if (sceneToLoad.HasValue || ready != null)
				LoadScene(sceneToLoad ?? SceneIndex(ready.sceneName));
			List<Action> calls = nextFrame;
			nextFrame = new List<Action>();
			calls.ForEach(c => c());
			FrameCount++;
			Input.BeginFrame();
			// Each frame advances exactly 1/60 s of unscaled time, and this loop does not consult
			// Application.targetFrameRate, whereas in Unity the frame length follows the real
			// clock and that setting.
			Time.Advance(1f / 60f);
			for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime - 1e-5f; fixedTime -= Time.fixedDeltaTime)
			{
				inFixedStep = true;
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				inFixedStep = false;
			}
			Broadcast("Update");
			foreach (Coroutine c in coroutines.ToList())
				if (c.frame < FrameCount && Time.time >= c.resumeAt && coroutines.Contains(c))
					Step(c);
			foreach (var t in timers.Where(t => t.due <= Time.time).ToList())
			{
				timers.Remove(t);
				t.act();
			}
			Draws.Clear();
			GUI.color = Color.white;
			Broadcast("OnGUI");
			Input.EndFrame();
			if (quitting)
			{
				Broadcast("OnApplicationQuit");
				PlayerPrefs.Save();
				Quit = true;
			}
		}

		/// <summary>Marks an object as a prefab: it gets no messages, no physics and is not found until copied.</summary>
		public static GameObject Prefab(GameObject o)
		{
			o.prefab = true;
			return o;
		}

		/// <summary>The first object of that name, active ones first.</summary>
		public static GameObject Find(string name)
		{
			return objects.Where(o => o.name == name && !o.prefab).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
		}

		/// <summary>The objects without a parent, in the order they were made.</summary>
		public static GameObject[] Roots() { return objects.Where(o => o.transform.parent == null && !o.prefab).ToArray(); }

		internal static void Later(Action act) { nextFrame.Add(act); }
		internal static void After(float delay, Action act) { timers.Add((Time.time + delay, act)); }

		internal static void Print(string line)
		{
			Log.Add(line);
			Console.WriteLine(line);
		}

		// Objects made inside `build` wake after it returns, in the order they were made.
		static void Hold(Action build)
		{
			holding++;
			try { build(); }
			finally { holding--; }
			if (holding > 0)
				return;
			List<Component> queue = waking.ToList();
			waking.Clear();
			foreach (Component c in queue)
				if (!c.destroyed && c.gameObject.activeInHierarchy)
					Enable(c);
		}

		internal static void Enable(Component c)
		{
			if (holding > 0)
			{
				if (!waking.Contains(c))
					waking.Add(c);
				return;
			}
			if (!c.awoken)
			{
				c.awoken = true;
				Message(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy)
				Message(c, "OnEnable");
		}

		internal static void Activation(GameObject o, bool live, bool root)
		{
			if (!root && !o.active)
				return;
			foreach (Component c in o.components.ToList())
			{
				if (live)
					Enable(c);
				else if (c.awoken)
				{
					if (c is Behaviour b && b.enabled)
						Message(c, "OnDisable");
					coroutines.RemoveAll(r => r.owner == c);
				}
			}
			foreach (Transform child in o.transform.children.ToList())
				Activation(child.gameObject, live, false);
		}

		/// <summary>
		/// Destruction happens at once, OnDisable and OnDestroy included, whereas Unity's
		/// Object.Destroy defers it to the end of the current frame; code that reads a destroyed
		/// object later in the same frame finds it already gone here.
		/// </summary>
		internal static void Destroy(Object obj)
		{
			if (obj == null)
				return;
			if (obj is Component c)
			{
				if (c.awoken && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy)
					Message(c, "OnDisable");
				if (c.awoken)
					Message(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				components.Remove(c);
				coroutines.RemoveAll(r => r.owner == c);
				return;
			}
			GameObject o = (GameObject)obj;
			if (o.activeInHierarchy)
				o.SetActive(false);
			foreach (Transform child in o.transform.children.ToList())
				Destroy(child.gameObject);
			foreach (Component comp in o.components.ToList())
				Destroy(comp);
			o.transform.parent = null;
			o.destroyed = true;
			objects.Remove(o);
		}

		internal static GameObject Clone(GameObject source)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Hold(() =>
			{
				copy = CopyTree(source, map);
				copy.name = source.name + "(Clone)";
				// Every instance field that the component classes declare below MonoBehaviour is
				// copied, private and non-serialized ones included, and references to objects of
				// the source tree, single or in arrays, are pointed at their copies; Unity's
				// Instantiate copies only serialized fields, so a value kept in a plain private
				// field survives copying here but not in Unity.
				foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
					for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			});
			return copy;
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
				map[c] = copy.GetComponent(c.GetType()) ?? copy.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped))
				return mapped;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		static void Broadcast(string message)
		{
			foreach (Component c in components.ToList())
			{
				if (!(c is MonoBehaviour b) || !b.enabled || !b.awoken || b.destroyed || !b.gameObject.activeInHierarchy)
					continue;
				if (!b.started)
				{
					b.started = true;
					Message(b, "Start");
				}
				if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
					Message(b, message);
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, int arguments)
		{
			if (methods.TryGetValue((type, name, arguments), out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments);
			return methods[(type, name, arguments)] = found;
		}

		internal static bool Message(Component c, string name, object argument = null, bool withArgument = false)
		{
			MethodInfo m = FindMethod(c.GetType(), name, withArgument ? 1 : 0) ?? (withArgument ? FindMethod(c.GetType(), name, 0) : null);
			if (m == null || c.destroyed)
				return false;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + c.GetType().Name + "." + name);
			}
			return true;
		}

		internal static bool Send(GameObject o, string name, object argument)
		{
			if (!o.activeInHierarchy)
				return false;
			bool received = false;
			foreach (Component c in o.components.OfType<MonoBehaviour>().ToList())
				received |= Message(c, name, argument, true);
			return received;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message + " in a coroutine of " + c.owner.GetType().Name);
				more = false;
			}
			if (!more)
			{
				coroutines.Remove(c);
				return;
			}
			c.frame = FrameCount;
			// Only WaitForSeconds delays a resume; any other yielded value, a nested IEnumerator,
			// a started Coroutine or an AsyncOperation included, resumes on the next frame,
			// whereas Unity waits for such a value to finish.
			c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
		}
	}
}
