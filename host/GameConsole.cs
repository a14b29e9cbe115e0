// The host's console: starts the built scene and turns typed lines into the engine's input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class GameConsole
{
	public const string Help = "commands: click NAME | tap | key NAME | touch A B | leave A B | wait SECONDS | show";

	/// <summary>
	/// Builds the scene, activates it and runs the first frame, where the game starts. Saved values
	/// are kept in the file named.
	/// </summary>
	public GameConsole(string saves = "PlayerPrefs.txt")
	{
		PlayerPrefs.FilePath = saves;
		Root = GameScene.Build();
		Root.SetActive(true);
		Engine.Frame();
	}

	public GameObject Root { get; }

	/// <summary>Carries out one command line; what it does and what the game logs is printed.</summary>
	public void Execute(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.FirstOrDefault();
		if (command == null) return;
		if (command == "click" && words.Length == 2) Click(words[1]);
		else if (command == "tap" && words.Length == 1) Input.Tap();
		else if (command == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key)) Input.Hold(key);
		else if ((command == "touch" || command == "leave") && words.Length == 3) Contact(words[1], words[2], command == "touch");
		else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			for (int i = 0; i < Math.Round(seconds / Engine.FrameSeconds); i++) Engine.Frame();
			return;
		}
		else if (command == "show" && words.Length == 1)
		{
			Show(Root.transform);
			return;
		}
		else
		{
			Console.WriteLine($"unknown command: {line} ({Help})");
			return;
		}
		Engine.Frame();
	}

	static GameObject Find(string nameOrTag) =>
		Engine.All().FirstOrDefault(g => g.activeInHierarchy && (g.name == nameOrTag || g.tag == nameOrTag));

	static void Click(string name)
	{
		GameObject button = Engine.All().FirstOrDefault(g => g.activeInHierarchy && g.name == name && g.GetComponent<UIButtonMessage>() != null);
		if (button == null) Console.WriteLine($"no active button named {name}");
		else if (button.collider != null && !button.collider.enabled) Console.WriteLine($"{name} can't be clicked now");
		else button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	static void Contact(string a, string b, bool enter)
	{
		GameObject first = Find(a), second = Find(b);
		if (first == null || second == null) Console.WriteLine($"no active object named or tagged {(first == null ? a : b)}");
		else if (!Engine.Contact(first, second, enter)) Console.WriteLine($"{a} and {b} have no enabled colliders to meet with");
	}

	/// <summary>Each active label as the number its digits spell, and each other active, enabled sprite.</summary>
	static void Show(Transform t)
	{
		if (!t.gameObject.activeInHierarchy) return;
		NumbersSprite label = t.GetComponent<NumbersSprite>();
		if (label != null)
		{
			int affixes = label.spriteNamePrefix.Length + label.spriteNameSuffix.Length;
			string digits = string.Concat(Enumerable.Range(0, t.childCount).Reverse().Select(i => t.GetChild(i).GetComponent<UISprite>().spriteName)
				.Select(n => n.Substring(label.spriteNamePrefix.Length, n.Length - affixes)));
			Console.WriteLine($"{t.gameObject.name}: {digits}");
			return;
		}
		UISprite sprite = t.GetComponent<UISprite>();
		if (sprite != null && sprite.enabled) Console.WriteLine($"{t.gameObject.name}: {sprite.spriteName}");
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i));
	}
}
