using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Norvitia;

/// <summary>
/// Does Unity's part: builds the scene, then runs frames and reads the player's commands from
/// standard input, one a line, until the input ends or the game quits:
///   call &lt;object&gt; &lt;method&gt; [arg]   what a button sends its target (a tap)
///   drag &lt;slider&gt; &lt;value&gt;         moves a slider to the value (0..1)
///   key &lt;KeyCode&gt;, button &lt;name&gt;   a key or virtual button pressed for one frame
///   ouya &lt;KeyEnum&gt;                  a controller button (Ouya platform)
///   answer &lt;caption&gt;               the player's choice on the alert or prompt shown
///   wait &lt;seconds&gt;                 run frames
///   show                            print what the screen shows
/// Names with spaces are written in double quotes. NORVITIA_PLATFORM chooses the platform
/// (NorvitiaPlatform.PlatformType, for example PC or Amazon); NORVITIA_FPS the frames a second
/// (60 if not set).
/// </summary>
public static class Program
{
	public static void Main()
	{
		string platform = Environment.GetEnvironmentVariable("NORVITIA_PLATFORM");
		if (!string.IsNullOrEmpty(platform))
		{
			NorvitiaPlatform.platformType = (NorvitiaPlatform.PlatformType)Enum.Parse(typeof(NorvitiaPlatform.PlatformType), platform, true);
		}
		string fps = Environment.GetEnvironmentVariable("NORVITIA_FPS");
		EngineHost.frameRate = string.IsNullOrEmpty(fps) ? 60 : int.Parse(fps);
		EngineHost.Reset();
		Scene.Build();
		string line;
		while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	public static void Run(string line)
	{
		List<string> words = Words(line);
		if (words.Count == 0 || words[0].StartsWith("#")) return;
		EngineHost.Print("> " + line.Trim());
		string rest = words.Count > 1 ? line.Trim().Substring(words[0].Length).Trim().Trim('"') : "";
		switch (words[0])
		{
			case "call":
				Call(words);
				break;
			case "drag":
				GameObject slider = words.Count > 2 ? GameObject.Find(words[1]) : null;
				if (slider == null || slider.GetComponent<UISlider>() == null) EngineHost.Print("no active slider " + (words.Count > 1 ? words[1] : ""));
				else slider.GetComponent<UISlider>().sliderValue = float.Parse(words[2], CultureInfo.InvariantCulture);
				break;
			case "key":
				EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
				EngineHost.Step();
				break;
			case "button":
				EngineHost.PressButton(rest);
				EngineHost.Step();
				break;
			case "ouya":
				OuyaInputManager.HostButton((OuyaSDK.KeyEnum)Enum.Parse(typeof(OuyaSDK.KeyEnum), rest, true));
				break;
			case "answer":
				if (!PluginHost.Answer(rest)) EngineHost.Print("no dialog with the button " + rest);
				break;
			case "wait":
				EngineHost.Run(float.Parse(rest, CultureInfo.InvariantCulture));
				break;
			case "show":
				Show();
				break;
			default:
				EngineHost.Print("unknown command " + words[0]);
				break;
		}
	}

	static List<string> Words(string line)
	{
		List<string> words = new List<string>();
		string[] parts = line.Trim().Split('"');
		for (int i = 0; i < parts.Length; i++)
		{
			if (i % 2 == 1) words.Add(parts[i]);
			else words.AddRange(parts[i].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
		}
		return words;
	}

	// SendMessage to the active object of that name, the argument converted to the type the method takes.
	static void Call(List<string> words)
	{
		GameObject go = words.Count > 2 ? GameObject.Find(words[1]) : null;
		if (go == null)
		{
			EngineHost.Print("no active object " + (words.Count > 1 ? words[1] : ""));
			return;
		}
		if (words.Count < 4)
		{
			go.SendMessage(words[2]);
			return;
		}
		object arg = words[3];
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = mb.GetType().GetMethod(words[2], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m != null && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType != typeof(string))
			{
				arg = Convert.ChangeType(words[3], m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture);
			}
		}
		go.SendMessage(words[2], arg);
	}

	// ---------------- show ----------------

	/// <summary>
	/// The panels that are active and in view, with the texts under them ("name: text") and their
	/// buttons ("[caption] call target method"); then what is on the field: its texts, the rails to
	/// tap, a power-up waiting for its tap, the number of zombies and the blood splats by colour.
	/// </summary>
	static void Show()
	{
		UIRoot root = (UIRoot)UnityEngine.Object.FindObjectOfType(typeof(UIRoot));
		float height = root.automatic ? Screen.height : root.manualHeight;
		foreach (UIPanel panel in UnityEngine.Object.FindObjectsOfType(typeof(UIPanel)))
		{
			Transform t = panel.transform;
			if (t.parent != root.transform || !Visible(t) || Mathf.Abs(t.position.x) >= height * 1.5f || Mathf.Abs(t.position.y) >= height / 2) continue;
			EngineHost.Print("== " + panel.name);
			foreach (Transform child in t) Walk(child);
		}

		List<string> field = new List<string>();
		foreach (tk2dTextMesh text in UnityEngine.Object.FindObjectsOfType(typeof(tk2dTextMesh)))
		{
			if (text.transform.root.GetComponent<UIRoot>() != null || !OnCamera(text.transform) || text.committedText == "") continue;
			field.Add("  " + text.name + ": " + Plain(text.committedText));
		}
		foreach (RailBehavior rail in UnityEngine.Object.FindObjectsOfType(typeof(RailBehavior)))
		{
			field.Add("  [rail] call \"" + rail.name + "\" MouseClickedRail");
		}
		foreach (BonusItemBehavior bonus in UnityEngine.Object.FindObjectsOfType(typeof(BonusItemBehavior)))
		{
			if (bonus.state == BonusItemBehavior.BonusState.WaitingForClick) field.Add("  [power-up] call \"" + bonus.name + "\" UseBonusItem");
		}
		int zombies = 0;
		foreach (ZombieBehavior zombie in UnityEngine.Object.FindObjectsOfType(typeof(ZombieBehavior)))
		{
			if (zombie.state != ZombieBehavior.ZombieState.Dead) zombies++;
		}
		if (zombies > 0) field.Add("  zombies: " + zombies);
		GameObject blood = GameObject.Find("Blood Splats");
		if (blood != null) foreach (IGrouping<string, Color> splats in blood.transform.Cast<Transform>().Select(t => t.GetComponent<tk2dSprite>().color).GroupBy(c => c.r > c.g ? "red" : "green"))
		{
			field.Add("  blood splats: " + splats.Count() + " " + splats.Key);
		}
		if (field.Count == 0) return;
		EngineHost.Print("== field");
		foreach (string s in field) EngineHost.Print(s);
	}

	static void Walk(Transform t)
	{
		if (!Visible(t) || Mathf.Abs(t.position.x) >= 960 || Mathf.Abs(t.position.y) >= 2000) return;
		ButtonMessage button = t.GetComponent<ButtonMessage>();
		UISlider slider = t.GetComponent<UISlider>();
		if (button != null || slider != null)
		{
			List<string> captions = new List<string>();
			Texts(t, captions);
			if (slider != null)
			{
				EngineHost.Print("  [" + string.Join(" ", captions) + " " + slider.sliderValue.ToString("0.##", CultureInfo.InvariantCulture) + "] drag " + t.name);
				return;
			}
			UICheckbox checkbox = t.GetComponent<UICheckbox>();
			if (checkbox != null) captions.Insert(0, checkbox.isChecked ? "(x)" : "( )");
			string target = button.target.name.Contains(" ") ? "\"" + button.target.name + "\"" : button.target.name;
			EngineHost.Print("  [" + string.Join(" ", captions) + "] call " + target + " " + button.method);
			return;
		}
		string text = Text(t);
		if (text != "") EngineHost.Print("  " + t.name + ": " + text);
		// Top down, then left to right, as a grid lays out its rows.
		List<Transform> children = new List<Transform>();
		foreach (Transform child in t) children.Add(child);
		foreach (Transform child in children.OrderBy(c => -c.position.y).ThenBy(c => c.position.x)) Walk(child);
	}

	static void Texts(Transform t, List<string> texts)
	{
		if (!Visible(t)) return;
		string text = Text(t);
		if (text != "") texts.Add(text);
		foreach (Transform child in t) Texts(child, texts);
	}

	static string Text(Transform t)
	{
		UILabel label = t.GetComponent<UILabel>();
		tk2dTextMesh mesh = t.GetComponent<tk2dTextMesh>();
		return Plain(label != null ? label.text : mesh != null ? mesh.committedText : "");
	}

	// Without NGUI's colour codes ([FFFF00], [-]) and on one line.
	static string Plain(string text)
	{
		return System.Text.RegularExpressions.Regex.Replace(text ?? "", @"\[([0-9A-Fa-f]{6}|-)\]", "").Replace("\n", " / ").Trim();
	}

	static bool Visible(Transform t)
	{
		return t.gameObject.active && t.lossyScale.x != 0 && t.lossyScale.y != 0;
	}

	static bool OnCamera(Transform t)
	{
		return Visible(t) && Mathf.Abs(t.position.x) <= Screen.width / 2 && Mathf.Abs(t.position.y) <= Screen.height / 2;
	}
}
