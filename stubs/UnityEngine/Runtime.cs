// Stand-in for the game engine's runtime services (UnityEngine): vectors, saved preferences,
// application, time, random numbers, input and logging, with only the members that the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z = 0f)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector3 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	/// <summary>
	/// Kept in PlayerPrefs.txt in the working folder, a "key value" line each, so that a saved game
	/// survives a restart.
	/// </summary>
	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.txt";
		private static Dictionary<string, int> values;

		private static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(FileName)
						? File.ReadAllLines(FileName).Select(line => line.Split(' ')).ToDictionary(words => words[0], words => int.Parse(words[1]))
						: new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		private static void Save()
		{
			File.WriteAllLines(FileName, Values.Select(pair => pair.Key + " " + pair.Value));
		}
	}

	public static class Application
	{
		/// <summary>
		/// Raised by Quit; the player stops on it.
		/// </summary>
		public static event Action quitting;

		public static void OpenURL(string url)
		{
			Console.WriteLine("open " + url);
		}

		public static void Quit()
		{
			if (quitting != null) quitting();
		}
	}

	public static class Time
	{
		/// <summary>
		/// Seconds since the last frame; the player sets it.
		/// </summary>
		public static float deltaTime;
	}

	public static class Random
	{
		private static readonly System.Random generator = new System.Random();

		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public enum KeyCode
	{
		Escape,
	}

	/// <summary>
	/// The pointer in screen pixels (origin bottom left) and this frame's presses; the player sets
	/// them for one frame.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static bool mouseUp;
		public static bool escapeDown;

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mouseUp;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key == KeyCode.Escape && escapeDown;
		}
	}

	public static class Debug
	{
		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
