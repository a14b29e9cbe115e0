using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as a user drives it: saved values in a file of its own, the host's scene and console,
/// and what it prints.
/// </summary>
public sealed class Game : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	readonly string prefs = Path.GetTempFileName();

	public Game(params (string key, int value)[] saved)
	{
		File.WriteAllLines(prefs, saved.Select(s => $"{s.key}={s.value}"));
		Console.SetOut(output);
		Host = new GameConsole(prefs);
	}

	public GameConsole Host { get; }
	public string Output => output.ToString();

	/// <summary>Runs the lines and returns what they printed.</summary>
	public string Run(params string[] lines)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string line in lines) Host.Execute(line);
		return output.ToString().Substring(start);
	}

	/// <summary>What `show` prints for the object of that name, or null when it shows nothing.</summary>
	public string Shown(string name) => Run("show").Split('\n').Select(l => l.Trim())
		.Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).FirstOrDefault();

	/// <summary>The object of that name, an active one first.</summary>
	public GameObject Object(string name) => Engine.All().Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).First();
	public T Get<T>(string name) => Object(name).GetComponent<T>();

	/// <summary>How many active copies of the template the game has spawned.</summary>
	public static int Spawned(string template) => Engine.All().Count(g => g.name == template + "(Clone)" && g.activeInHierarchy);

	/// <summary>From the title to a run with character n.</summary>
	public string Start(int n = 1) => Run("click StartButton", "click chara" + n, "click PlayButton");

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
		Assert.DoesNotContain("Error:", Output);
	}
}
