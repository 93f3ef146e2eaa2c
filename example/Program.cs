using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: registers the scenes, loads Intro and runs the frame loop on standard
/// input, one line a step ("seconds inputs..."), printing after each what the screen shows.
/// </summary>
public static class Program {

	public const float kFrame = 1 / 30f;
	static readonly string[] axes = { "Horizontal1", "Vertical1", "Horizontal2", "Vertical2" };

	public static void Main () {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Engine.scenes["Intro"]();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			if (Step(line))
				Show();
	}

	/// <summary>Holds the line's keys and axes through frames for its seconds.</summary>
	public static bool Step (string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || !float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) {
			Console.Error.WriteLine("not a step: " + line);
			return false;
		}
		Input.held.Clear();
		Input.axes.Clear();
		foreach (var word in words.Skip(1)) {
			var axis = word.Split('=');
			if (axis.Length == 2 && axes.Contains(axis[0]) && float.TryParse(axis[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
				Input.axes[axis[0]] = value;
			else if (Enum.TryParse<KeyCode>(word, out var key) && Enum.IsDefined(key))
				Input.held.Add(key);
			else
				Console.Error.WriteLine("unknown input: " + word);
		}
		for (var frames = (int)Math.Round(seconds / kFrame); frames > 0 && !Engine.quit; frames--)
			Engine.Frame(kFrame);
		return true;
	}

	static void Show () {
		Console.WriteLine($"-- {Time.time:0.00} s");
		foreach (var go in Engine.objects.Where(o => o.activeSelf)) {
			var parts = new List<string>();
			foreach (var component in go.components)
				switch (component) {
				case SpriteRenderer sr:
					var c = sr.color;
					parts.Add($"sprite {sr.sprite?.name ?? "none"} {(sr.enabled ? "on" : "off")} colour {c.r:0.##} {c.g:0.##} {c.b:0.##} {c.a:0.##} order {sr.sortingOrder}{(go.transform.localScale.x < 0 ? " flipped" : "")}");
					break;
				case Image image:
					parts.Add($"image fill {image.fillAmount:0.###} alpha {image.color.a:0.##}");
					break;
				case Light light:
					parts.Add($"light {light.intensity:0.##}");
					break;
				case ParticleSystem ps:
					parts.Add(ps.isPlaying ? "particles playing" : "particles stopped");
					break;
				case Animator anim:
					var flags = anim.bools.Where(b => b.Value).Select(b => b.Key).Concat(anim.triggers).ToList();
					anim.triggers.Clear();
					if (flags.Count > 0)
						parts.Add("animator " + string.Join(" ", flags));
					break;
				}
			var p = go.transform.position;
			if (parts.Count > 0)
				Console.WriteLine($"{go.name} ({p.x:0.##}, {p.y:0.##}): {string.Join("; ", parts)}");
		}
	}
}
