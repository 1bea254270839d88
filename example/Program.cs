using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays Unity's part: registers the scenes, starts at Splash and runs the player loop on typed
/// commands, one a line (see the README).
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.PrefsFile = "game.prefs";
		if (File.Exists(Host.PrefsFile))
			PlayerPrefs.Load(Host.PrefsFile);
		Host.LoadScene(0);
		string line;
		while (!Host.Quit && (line = Console.ReadLine()) != null)
			Execute(line);
		// Unity writes the prefs when the player quits.
		PlayerPrefs.Save();
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Execute(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return;
		try
		{
			switch (w[0])
			{
				case "wait":
					Host.Run(Number(w[1]));
					break;
				case "call":
					Call(Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
					break;
				case "slide":
					Find(w[1]).GetComponent<UISlider>().value = Number(w[2]);
					break;
				case "key":
					Input.PressKey(Enum.Parse<KeyCode>(w[1]));
					Host.Frame();
					break;
				case "touch":
					Input.AddTouch(Enum.Parse<TouchPhase>(w[1]), new Vector2(Number(w[2]), Number(w[3])),
						w.Length > 5 ? new Vector2(Number(w[4]), Number(w[5])) : Vector2.zero);
					Host.Frame();
					break;
				case "click":
					Input.Click(w.Length > 2 ? new Vector3(Number(w[1]), Number(w[2]), 0f) : ScreenPoint(Find(string.Join(" ", w.Skip(1)))));
					Host.Frame();
					break;
				case "axis":
					Input.SetAxis(w[1], Number(w[2]));
					break;
				case "screen":
					PrintScreen();
					break;
				default:
					Console.WriteLine("Unknown command: " + w[0]);
					break;
			}
		}
		catch (Exception e)
		{
			Debug.LogError("cannot do \"" + line.Trim() + "\": " + (e is TargetInvocationException ? e.InnerException.Message : e.Message));
		}
	}

	static GameObject Find(string name)
	{
		return Host.Find(name) ?? throw new ArgumentException("no object named " + name);
	}

	// A button's click: the first public method of that name on the object's components.
	static void Call(GameObject target, string method, string argument)
	{
		var found = target.GetComponents<Component>()
			.SelectMany(c => c.GetType().GetMethods().Where(m => m.Name == method && m.GetParameters().Length == (argument == null ? 0 : 1)).Select(m => (c, m)))
			.FirstOrDefault();
		if (found.m == null)
			throw new ArgumentException(target.name + " has no " + method);
		object value = null;
		if (argument != null)
		{
			Type type = found.m.GetParameters()[0].ParameterType;
			value = type == typeof(string) ? argument : type.IsEnum ? Enum.Parse(type, argument)
				: type == typeof(GameObject) ? Find(argument) : typeof(Component).IsAssignableFrom(type) ? Find(argument).GetComponent(type)
				: Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
		}
		found.m.Invoke(found.c, value == null ? null : new[] { value });
	}

	// Where the first active camera that sees the object shows it.
	static Vector3 ScreenPoint(GameObject target)
	{
		foreach (Camera camera in UnityEngine.Object.FindObjectsOfType<Camera>())
		{
			Vector3 p = camera.WorldToScreenPoint(target.transform.position);
			if (p.z > 0f && p.x >= 0f && p.x < Screen.width && p.y >= 0f && p.y < Screen.height)
				return p;
		}
		throw new ArgumentException("no camera shows " + target.name);
	}

	static void PrintScreen()
	{
		foreach (GameObject root in Host.Roots())
			Print(root, "");
		foreach (var draw in Host.Draws)
			Console.WriteLine("GUI " + draw.texture.name + " at " + draw.rect + " in " + draw.color);
	}

	static void Print(GameObject o, string indent)
	{
		if (!o.activeSelf)
			return;
		UILabel label = o.GetComponent<UILabel>();
		UISprite sprite = o.GetComponent<UISprite>();
		Console.WriteLine(indent + o.name + (label != null ? " \"" + label.text + "\"" : "") + (sprite != null ? " [" + sprite.spriteName + "]" : ""));
		for (int i = 0; i < o.transform.childCount; i++)
			Print(o.transform.GetChild(i).gameObject, indent + "  ");
	}
}
