using System;
using System.IO;
using System.Linq;
using UnityEngine;
using com.dornetro.unityLibraries.LS;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the player as a fresh process would: no save, room 1, nothing
/// selected, no sound playing.
/// </summary>
public class Play
{
	public Play()
	{
		PlayerPrefs.DeleteAll();
		Globals.nowRoom = 1;
		Globals.selectedItem = 0;
		Sound.playing.Clear();
		Player.Start();
	}

	protected static void Tap(params string[] names)
	{
		foreach (var name in names) Assert.True(Player.Tap(name), "nothing to tap: " + name);
	}

	/// <summary>
	/// The object whose path ends in the given tail, active or not.
	/// </summary>
	protected static GameObject Object(string tail)
	{
		return GameObject.scene.Last(go => Player.PathOf(go).EndsWith("/" + tail));
	}

	protected static bool Shows(string tail)
	{
		return Player.Visible(Object(tail));
	}

	protected static string Sprite(string tail)
	{
		return Object(tail).GetComponent<UISprite>().spriteName;
	}

	protected static string Screen
	{
		get { return Control.nowScenery; }
	}

	/// <summary>
	/// Taps through the dialogue until the tap area is gone.
	/// </summary>
	protected static void EndDialogue()
	{
		while (Shows("EventModeTapArea")) Tap("EventModeTapArea");
	}

	/// <summary>
	/// Restarts over a save that holds these flags and, slot by slot, these items, and continues it.
	/// </summary>
	protected static void Continue(string[] flags, params int[] items)
	{
		PlayerPrefs.DeleteAll();
		foreach (var flag in flags.Concat(new[] { "GameStarted", "R1_firstEvent" })) PlayerPrefs.SetInt("flag_" + flag, 1);
		for (var slot = 1; slot <= items.Length; slot++) PlayerPrefs.SetInt("ItemBag_" + slot, items[slot - 1]);
		Globals.nowRoom = 1;
		Player.Start();
		Tap("ButtonContinue");
	}

	/// <summary>
	/// A save with every paper in and questions 1 to 4 cleared: the board opens Question5.
	/// </summary>
	protected static readonly string[] FirstFourCleared = { "paper1Get", "paper2Get", "paper3Get", "paper4Get", "paper5Get", "question1Clear", "question2Clear", "question3Clear", "question4Clear" };

	protected static readonly Vector3 LeftPan = new Vector3(-200f, 200f);
	protected static readonly Vector3 RightPan = new Vector3(150f, 200f);

	/// <summary>
	/// Continues a game holding item 1, selects it and taps room 4's scale.
	/// </summary>
	protected static void EnterQuestion6()
	{
		Continue(new[] { "R1_item1Get" }, 1);
		Tap("RoomChangeArrowLeft", "ItemArea1", "Tenbin");
	}

	/// <summary>
	/// Drags a key from its place in Hierarchy.txt to the given point.
	/// </summary>
	protected static void DragKey(int key, Vector3 to)
	{
		Player.Drag(KeyHome(key), -150f, to.x, to.y);
	}

	protected static void PickKey(int key)
	{
		Player.Drag(KeyHome(key), -150f, KeyHome(key), -150f);
	}

	protected static float KeyHome(int key)
	{
		return -280f + 80f * (key - 1);
	}

	/// <summary>
	/// What the game prints while the action runs.
	/// </summary>
	protected static string Output(Action action)
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}
}
