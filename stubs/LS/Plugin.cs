// Stand-in for the maker's shared library (com.dornetro.unityLibraries.LS) and its native plugin:
// app settings, the pointer in layout coordinates, the stage size and analytics. No device and no
// analytics service here: the stage is BASE_WIDTH x BASE_HEIGHT and each event is printed.
using System;
using UnityEngine;

namespace com.dornetro.unityLibraries.LS
{
	public class Globals
	{
		public static string dornetroAppId;
		public static string dornetroAppCategory;
		public static string androidPackage;
		public static string appAppleId;

		public static void init()
		{
		}

		public static void SetDornetroAppIDs(string appId, string subAppId)
		{
			dornetroAppId = appId;
		}
	}

	public static class Input
	{
		/// <summary>
		/// The pointer in layout coordinates, origin at the centre of the stage.
		/// </summary>
		public static Vector3 GetMousePosition()
		{
			var position = UnityEngine.Input.mousePosition;
			return new Vector3(position.x - dornetroUnityPlugin2.BASE_WIDTH / 2f, position.y - dornetroUnityPlugin2.BASE_HEIGHT / 2f);
		}
	}

	public static class dornetroUnityPlugin2
	{
		public static float BASE_WIDTH;
		public static float BASE_HEIGHT;

		public static void Initialize()
		{
		}

		/// <summary>
		/// The stand-in screen is already the base size, so the camera needs no fitting.
		/// </summary>
		public static void setStageSizeFitBaseSize(GameObject camera)
		{
		}

		public static void startGoogleAnalytics(string trackingId)
		{
		}

		public static void sendGoogleAnalyticsEvent(string category, string action, string label)
		{
			Console.WriteLine("analytics " + category + " " + action + " " + label);
		}
	}
}
