using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays typed commands through the example's start and keeps its scene live for a look.</summary>
public static class Game {
	public static string Play(string scene, string commands) {
		StringWriter output = new StringWriter();
		Assert.True(Program.Play(scene, new StringReader(commands), output));
		return output.ToString();
	}

	/// <summary>Goes on typing commands in the scene that is loaded.</summary>
	public static string Type(string commands) {
		StringWriter output = new StringWriter();
		Program.Type(new StringReader(commands), output);
		return output.ToString();
	}

	/// <summary>Taps Z then X, a tenth of a second apart, the given number of times.</summary>
	public static string Sprint(int taps) {
		return string.Concat(Enumerable.Repeat("press z\nrun 1\nrelease z\nrun 4\npress x\nrun 1\nrelease x\nrun 4\n", taps));
	}

	public static void Run(int frames) {
		Type("run " + frames);
	}

	public static GameObject Place(string prefab, Vector3 position) {
		GameObject obj = Object.Instantiate(Resources.Load(prefab)) as GameObject;
		obj.transform.position = position;
		return obj;
	}
}
