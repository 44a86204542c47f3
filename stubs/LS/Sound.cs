// Stand-in for the maker's shared library (com.dornetro.unityLibraries.LS): sound effects and the
// sound switch. There is no audio device: a channel holds the clip it plays until it is stopped or
// replaced, and with sound off nothing plays. The on/off choice is kept in PlayerPrefs.
using System.Collections.Generic;
using UnityEngine;

namespace com.dornetro.unityLibraries.LS
{
	public static class Sound
	{
		private const string SoundOnKey = "LS_SoundOn";

		/// <summary>
		/// The clip each channel plays.
		/// </summary>
		public static readonly Dictionary<int, string> playing = new Dictionary<int, string>();
		public static float bgmVolume = 1f;

		private static bool soundOn
		{
			get { return PlayerPrefs.GetInt(SoundOnKey, 1) != 0; }
		}

		public static void PlaySE(string path, int channel = 1)
		{
			if (soundOn) playing[channel] = path;
		}

		public static bool IsPlayingSE(int channel)
		{
			return playing.ContainsKey(channel);
		}

		public static void StopSE(int channel)
		{
			playing.Remove(channel);
		}

		/// <summary>
		/// Without apply the kept choice flips; either way the sprite shows the choice.
		/// </summary>
		public static void SoundEnableToggle(UISprite sprite, string onName, string offName, bool apply)
		{
			if (!apply)
			{
				PlayerPrefs.SetInt(SoundOnKey, soundOn ? 0 : 1);
				if (!soundOn) playing.Clear();
			}
			sprite.spriteName = soundOn ? onName : offName;
		}

		public static void SetBGMVolume(float volume)
		{
			bgmVolume = volume;
		}
	}
}
