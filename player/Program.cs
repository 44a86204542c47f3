// The console player: it does the engine's part for the game. It loads the object hierarchy,
// starts MainScript, runs frames and delivers taps, the back key and drags, and prints what the
// screen shows. Commands, one a line: tap NAME, back, drag X1 Y1 X2 Y2, wait SECONDS, show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using com.dornetro.unityLibraries.LS;

public static class Player
{
	/// <summary>
	/// Seconds a frame lasts.
	/// </summary>
	public const float FrameTime = 0.1f;
	public static bool quit;
	private static GameObject main;

	static Player()
	{
		Application.quitting += () => quit = true;
	}

	public static void Main()
	{
		Start();
		string line;
		while (!quit && (line = Console.ReadLine()) != null) Run(line);
	}

	/// <summary>
	/// Loads Hierarchy.txt as a new scene, puts MainScript on an object of its own and starts it.
	/// </summary>
	public static void Start()
	{
		quit = false;
		GameObject.scene.Clear();
		var loaded = new Dictionary<string, Transform>();
		foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Hierarchy.txt")))
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			var slash = words[0].LastIndexOf('/');
			var go = new GameObject(words[0].Substring(slash + 1));
			if (slash >= 0) go.transform.parent = loaded[words[0].Substring(0, slash)];
			loaded[words[0]] = go.transform;
			if (words.Length < 5) continue;
			go.transform.localPosition = new Vector3(Number(words[1]), Number(words[2]));
			var sprite = go.GetComponent<UISprite>();
			sprite.width = (int)Number(words[3]);
			sprite.height = (int)Number(words[4]);
		}
		main = new GameObject("Main");
		main.AddComponent<MainScript>();
		main.SendMessage("Start");
	}

	public static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 2 && words[0] == "tap") Tap(words[1]);
		else if (line.Trim() == "back") Back();
		else if (words.Length == 5 && words[0] == "drag") Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]));
		else if (words.Length == 2 && words[0] == "wait") Wait(Number(words[1]));
		else if (line.Trim() == "show") Console.Write(Show());
		else Console.WriteLine("commands: tap NAME, back, drag X1 Y1 X2 Y2, wait SECONDS, show");
	}

	/// <summary>
	/// Sends OnClick to the object of that name or path tail that is visible and has an enabled
	/// BoxCollider; of several, the one listed last in the hierarchy. False when there is none.
	/// </summary>
	public static bool Tap(string name)
	{
		var target = GameObject.scene.FindLast(go => (go.name == name || PathOf(go).EndsWith("/" + name)) && Visible(go) && Tappable(go));
		if (target == null) Console.WriteLine("nothing to tap: " + name);
		else target.SendMessage("OnClick");
		Frame();
		return target != null;
	}

	public static void Back()
	{
		UnityEngine.Input.escapeDown = true;
		Frame();
	}

	/// <summary>
	/// Press at (x1, y1), move to (x2, y2) and release there, a frame each, in layout coordinates.
	/// </summary>
	public static void Drag(float x1, float y1, float x2, float y2)
	{
		UnityEngine.Input.mouseDown = true;
		Pointer(x1, y1);
		Frame();
		Pointer(x2, y2);
		Frame();
		UnityEngine.Input.mouseUp = true;
		Frame();
	}

	public static void Wait(float seconds)
	{
		for (var time = 0f; time < seconds; time += FrameTime) Frame();
	}

	/// <summary>
	/// The current screen, every visible object with its position, sprite or text, the visible
	/// ads and the sound channels playing.
	/// </summary>
	public static string Show()
	{
		var text = new StringBuilder("screen " + Control.nowScenery + "\n");
		foreach (var go in GameObject.scene)
		{
			if (go.transform.parent == null || !Visible(go)) continue;
			text.Append(PathOf(go));
			var position = go.transform.localPosition;
			if (position.x != 0f || position.y != 0f) text.Append(" at " + position.x + "," + position.y);
			UISprite sprite;
			if (go.TryGetComponent(out sprite) && !string.IsNullOrEmpty(sprite.spriteName)) text.Append(" [" + sprite.spriteName + "]");
			UILabel label;
			if (go.TryGetComponent(out label) && !string.IsNullOrEmpty(label.text)) text.Append(" \"" + label.text + "\"");
			text.Append("\n");
		}
		foreach (var pair in AdManager.GetInstance().ads)
		{
			if (!pair.Value.visible) continue;
			var webView = pair.Value as DornetroWebViewAd;
			text.Append("ad " + pair.Key + " at " + pair.Value.x + "," + pair.Value.y + (webView == null || webView.url == null ? "" : " " + webView.url) + "\n");
		}
		foreach (var pair in Sound.playing) text.Append("sound " + pair.Key + " " + pair.Value + "\n");
		return text.ToString();
	}

	/// <summary>
	/// One Update of MainScript; the presses set for it last this frame only.
	/// </summary>
	public static void Frame()
	{
		Time.deltaTime = FrameTime;
		main.SendMessage("Update");
		UnityEngine.Input.mouseDown = false;
		UnityEngine.Input.mouseUp = false;
		UnityEngine.Input.escapeDown = false;
	}

	public static string PathOf(GameObject go)
	{
		var parent = go.transform.parent;
		return parent == null ? go.name : PathOf(parent.gameObject) + "/" + go.name;
	}

	/// <summary>
	/// Active in the hierarchy and on screen: an object parked at x 1500, or under one, is off it.
	/// </summary>
	public static bool Visible(GameObject go)
	{
		for (var transform = go.transform; transform != null; transform = transform.parent)
		{
			if (transform.localPosition.x >= 1500f) return false;
		}
		return go.activeInHierarchy;
	}

	private static bool Tappable(GameObject go)
	{
		BoxCollider collider;
		return go.TryGetComponent(out collider) && collider.enabled;
	}

	private static void Pointer(float x, float y)
	{
		UnityEngine.Input.mousePosition = new Vector3(x + dornetroUnityPlugin2.BASE_WIDTH / 2f, y + dornetroUnityPlugin2.BASE_HEIGHT / 2f);
	}

	private static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
