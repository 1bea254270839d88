using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts the game afresh, drives it as a player would through the example's
/// commands, and fails if any script logged an error.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Host.Reset();
		Scenes.Register();
	}

	public void Dispose() { Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error")); }

	protected static void Do(params string[] commands)
	{
		foreach (string c in commands)
			Program.Execute(c);
	}

	protected static GameObject Obj(string name) { return Host.Find(name); }
	protected static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }
	protected static string Text(string name) { return Get<UILabel>(name).text; }
	protected static bool Shown(string name) { return Host.Find(name).activeInHierarchy; }
	protected static bool Logged(string text) { return Host.Log.Any(l => l.Contains(text)); }

	// Private state that only the engine or an ad network would touch.
	protected static object Private(object target, string name, object value = null)
	{
		FieldInfo f = null;
		for (Type t = target as Type ?? target.GetType(); f == null; t = t.BaseType)
			f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		if (value != null)
			f.SetValue(target is Type ? null : target, value);
		return f.GetValue(target is Type ? null : target);
	}

	protected static void Menu()
	{
		Host.LoadScene(1);
		Host.Run(0.1f);
	}

	/// <summary>Loads a level and waits until the weapon is drawn.</summary>
	protected static void Level(int level = 1)
	{
		PlayerPrefs.SetInt("Current Level", level);
		Host.LoadScene(2);
		Host.Run(1.5f);
	}

	/// <summary>A drag in the central strip; degrees at the default sensitivity.</summary>
	protected static void Look(float yaw, float pitch = 0f, bool scoped = false)
	{
		float perPixel = 0.15f * 4f * (scoped ? 0.5f : 1f);
		Do("touch Began 640 360", FormattableString.Invariant($"touch Moved 640 360 {yaw / perPixel} {pitch / perPixel}"), "touch Ended 640 360", "wait 0.3");
	}
}
