// Stand-in for the maker's ad services (com.dornetro.unityLibraries.LS): ad slots, web views and
// the start-up, review and quit prompts. No ad network here: an ad is a key with a place on the
// screen (and an address, for a web view) that the player prints while it is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.dornetro.unityLibraries.LS
{
	public class AdManager
	{
		private static readonly AdManager instance = new AdManager();
		public readonly Dictionary<string, AdBase> ads = new Dictionary<string, AdBase>();

		public static AdManager GetInstance()
		{
			return instance;
		}

		public void Init(int mode)
		{
		}

		/// <summary>
		/// Makes the ad that each ParamSet's type names, under its key, shown.
		/// </summary>
		public void Add(params AdBase.ParamSet[] paramSets)
		{
			foreach (var paramSet in paramSets)
			{
				var ad = (AdBase)Activator.CreateInstance(paramSet.GetType().DeclaringType);
				ad.param = paramSet;
				var webView = paramSet as DornetroWebViewAd.ParamSet;
				ad.Move(0, webView == null ? 0 : webView.y);
				ads[paramSet.key] = ad;
			}
		}

		public AdBase Get(string key)
		{
			return ads[key];
		}

		public AdBase GetIfExist(string key)
		{
			AdBase ad;
			return ads.TryGetValue(key, out ad) ? ad : null;
		}

		public void HideAll()
		{
			foreach (var ad in ads.Values) ad.Hide();
		}
	}

	public class AdBase
	{
		public class ParamSet
		{
			public string key;
		}

		public ParamSet param;
		public bool visible = true;
		public int x;
		public int y;

		public void Show()
		{
			visible = true;
		}

		public void Hide()
		{
			visible = false;
		}

		public void Move(int x, int y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public class IMobileIconAd : AdBase
	{
		public new class ParamSet : AdBase.ParamSet
		{
			public int android_mediaId, android_spotId, iOS_mediaId, iOS_spotId;
		}
	}

	public class IMobileBannerAd : AdBase
	{
		public new class ParamSet : AdBase.ParamSet
		{
			public int android_mediaId, android_spotId, iOS_mediaId, iOS_spotId;
		}
	}

	/// <summary>
	/// A web view of an address.
	/// </summary>
	public class DornetroWebViewAd : AdBase
	{
		public new class ParamSet : AdBase.ParamSet
		{
			public string url;
			public int y, width, height;
		}

		public string url
		{
			get { return ((ParamSet)param).url; }
		}

		public void ReloadURL(string url)
		{
			((ParamSet)param).url = url;
		}
	}

	/// <summary>
	/// The quit confirmation; the stand-in confirms and quits.
	/// </summary>
	public static class AppFinishTimeConfirmAd
	{
		public static void Run()
		{
			Application.Quit();
		}
	}

	/// <summary>
	/// The start-up ad; none is shown here.
	/// </summary>
	public static class AppStartTimeRectangleAd
	{
		public static bool waitingFirstLoop;
	}

	/// <summary>
	/// The review prompt; none is shown here.
	/// </summary>
	public static class FiveStarReview
	{
		public static bool waitingFirstLoop;
	}
}
