// The start: plays the host's part for the game's scripts. It builds the scenes (Scenes.cs), loads
// the splash scene, runs the frame loop at 30 frames a second and reads the touch screen from
// standard input, one line a step:
//   tap X Y | down X Y [X2 Y2] | move X Y [X2 Y2] | up | wait S | hit NAME
// After each line it prints what the screen shows and what the game printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	const float FrameTime = 1 / 30f;
	static Vector2[] fingers = new Vector2[0];
	static readonly List<string> printed = new List<string>();

	public static void Main(string[] args)
	{
		int dpiAt = Array.IndexOf(args, "--dpi");
		float dpi = dpiAt >= 0 ? float.Parse(args[dpiAt + 1], CultureInfo.InvariantCulture) : 163;
		int scale = dpi > 200 ? 2 : 1;
		Host.SetScreen(480 * scale, 320 * scale, dpi);
		Host.log = printed.Add;
		Scenes.Register();
		Application.LoadLevel("splash");
		Frame(TouchPhase.Stationary);
		Show();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			Do(words);
			Show();
		}
	}

	static void Do(string[] words)
	{
		float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : 0).ToArray();
		Vector2[] points = Enumerable.Range(0, numbers.Length / 2).Select(i => new Vector2(numbers[2 * i], numbers[2 * i + 1])).ToArray();
		switch (words[0])
		{
			case "tap":
				fingers = points;
				Frame(TouchPhase.Began);
				goto case "up";
			case "down":
				fingers = points;
				Frame(TouchPhase.Began);
				break;
			case "move":
				Vector2[] from = fingers;
				fingers = points;
				Frame(TouchPhase.Moved, from);
				break;
			case "up":
				Frame(TouchPhase.Ended);
				fingers = new Vector2[0];
				Frame(TouchPhase.Ended); // a lifted finger is gone on the next frame
				break;
			case "wait":
				for (int i = 0; i < Math.Round(numbers[0] / FrameTime); i++) Frame(TouchPhase.Stationary);
				break;
			case "hit":
				GameObject target = GameObject.Find(string.Join(" ", words.Skip(1)));
				if (Bullet.lastBulletObject == null || target == null) Console.WriteLine("(no ball in flight, or no such object)");
				else Host.Collide(Bullet.lastBulletObject, target);
				Frame(TouchPhase.Stationary);
				break;
			default:
				Console.WriteLine("(unknown: " + words[0] + ")");
				break;
		}
	}

	/// <summary>One frame with the fingers down in the given phase.</summary>
	static void Frame(TouchPhase phase, Vector2[] from = null)
	{
		Host.SetTouches(fingers.Select((p, i) => new Touch { fingerId = i, position = p, phase = phase, deltaPosition = from != null && i < from.Length ? p - from[i] : new Vector2() }).ToArray());
		Host.Step(FrameTime);
	}

	/// <summary>The scenes, the visible texts, the enabled GUI textures, the cursor and the camera,
	/// then the game's prints (each once, with its count) and the sounds.</summary>
	static void Show()
	{
		List<GameObject> scene = Host.SceneObjects();
		Console.WriteLine("  scene: " + string.Join(" + ", Host.loadedScenes));
		IEnumerable<string> texts = scene.Where(g => g.guiText != null && g.guiText.enabled).Select(g => g.name + "=" + g.guiText.text)
			.Concat(scene.Where(g => g.GetComponent(typeof(TextMesh)) != null && (g.renderer == null || g.renderer.enabled))
				.Select(g => (g.transform.parent != null ? g.transform.parent.name : g.name) + "=" + ((TextMesh)g.GetComponent(typeof(TextMesh))).text));
		Console.WriteLine("  texts: " + string.Join(", ", texts));
		Console.WriteLine("  buttons: " + string.Join(", ", scene.Where(g => g.guiTexture != null && g.guiTexture.enabled).Select(g => g.name)));
		GameObject cursor = GameObject.Find("Cursor");
		if (cursor != null) Console.WriteLine("  cursor: " + cursor.transform.position);
		Camera camera = Camera.main;
		if (camera != null) Console.WriteLine("  camera: " + camera.transform.position + " size " + camera.orthographicSize.ToString("F1", CultureInfo.InvariantCulture));
		foreach (IGrouping<string, string> message in printed.GroupBy(m => m))
			Console.WriteLine("  game: " + message.Key + (message.Count() > 1 ? " (x" + message.Count() + ")" : ""));
		printed.Clear();
		if (Host.sounds.Count > 0) Console.WriteLine("  sounds: " + string.Join(", ", Host.sounds));
		Host.sounds.Clear();
	}
}
