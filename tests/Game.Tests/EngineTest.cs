using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine with its own save folder.
public abstract class EngineTest : IDisposable
{
	readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected EngineTest()
	{
		Directory.CreateDirectory(data);
		Environment.SetEnvironmentVariable("GAME_DATA", data);
		PlayerLoop.Reset();
	}

	public void Dispose()
	{
		PlayerLoop.Reset();
		Directory.Delete(data, true);
	}

	protected static GameObject Make(string name, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (tag != null)
			go.tag = tag;
		return go;
	}

	// An object, tagged and under a parent where given, as the Host's title scene makes them.
	protected static GameObject Add(string name, string tag = null, GameObject parent = null)
	{
		return TitleScene.Obj(name, tag, parent);
	}

	protected static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}

	protected static T Get<T>(object target, string field)
	{
		return (T)target.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
	}

	protected static void NoExceptions()
	{
		Assert.DoesNotContain(PlayerLoop.Log, l => l.StartsWith("Exception"));
	}
}
