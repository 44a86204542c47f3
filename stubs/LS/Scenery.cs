// Stand-in for the maker's shared library (com.dornetro.unityLibraries.LS): screens, the screen
// switch, the back key and the start-up that runs them, with only the members that the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.dornetro.unityLibraries.LS
{
	public interface ISceneryBase
	{
		void Initialize();
		void OnChangeScenery();
		void Loop();
	}

	/// <summary>
	/// A screen whose objects sit under the layout of the given name.
	/// </summary>
	public class SceneryBase
	{
		public GameObject selfLayout;

		public SceneryBase(string layoutName)
		{
			selfLayout = GameObject.Find(layoutName);
		}

		public GameObject Find(string path)
		{
			return selfLayout.transform.Find(path).gameObject;
		}

		public void Show(params string[] names)
		{
			foreach (var name in names) Find(name).SetActive(true);
		}

		public void Hide(params string[] names)
		{
			foreach (var name in names) Find(name).SetActive(false);
		}
	}

	public class Control
	{
		public static Dictionary<string, GameObject> layouts = new Dictionary<string, GameObject>();
		public static Dictionary<string, ISceneryBase> scripts = new Dictionary<string, ISceneryBase>();
		public static Dictionary<string, GameObject> subLayouts = new Dictionary<string, GameObject>();
		public static string gameFirstSencery;
		public static string nowScenery;
		private static string previousScenery;
		internal static Action backKeyEvent = delegate() {};

		/// <summary>
		/// Hides the current screen's layout, shows the new one and lets its script set it up.
		/// </summary>
		public static void changeScenery(string name)
		{
			if (nowScenery != null) layouts[nowScenery].SetActive(false);
			previousScenery = nowScenery;
			nowScenery = name;
			layouts[name].SetActive(true);
			scripts[name].OnChangeScenery();
		}

		public static void changeSencery(string name)
		{
			changeScenery(name);
		}

		public static void ChangeSceneryStepBack()
		{
			changeScenery(previousScenery);
		}

		public static void SetBackKeyEvent(Action action)
		{
			backKeyEvent = action;
		}

		public static void SetChildrenActive(GameObject parent, bool active)
		{
			foreach (Transform child in parent.transform)
			{
				child.gameObject.SetActive(active);
				SetChildrenActive(child.gameObject, active);
			}
		}
	}

	public class LS
	{
		/// <summary>
		/// The library's statics under the names the game reaches them by.
		/// </summary>
		public class Control : global::com.dornetro.unityLibraries.LS.Control
		{
		}

		public class Globals : global::com.dornetro.unityLibraries.LS.Globals
		{
		}

		public static class Effect
		{
			/// <summary>
			/// Removes the start-up fade curtain at once; the stand-in draws none.
			/// </summary>
			public static void InstantBlackOut()
			{
			}
		}

		public static bool debugMode;

		/// <summary>
		/// The library's own layout and atlas; the stand-in draws nothing into them.
		/// </summary>
		public static void Set_LS_Layout(GameObject layout)
		{
		}

		public static void Set_LS_AtlasFromHierarchy(UIAtlas atlas)
		{
		}

		/// <summary>
		/// Initializes every screen once while all is still active, then hides every layout and
		/// sub-layout and opens the first screen.
		/// </summary>
		public static void GameStart()
		{
			foreach (var script in Control.scripts.Values) script.Initialize();
			foreach (var layout in Control.layouts.Values) layout.SetActive(false);
			foreach (var layout in Control.subLayouts.Values) layout.SetActive(false);
			Control.nowScenery = null;
			Control.changeScenery(Control.gameFirstSencery);
		}

		/// <summary>
		/// One frame: the back key's event when Escape is down, then the current screen's Loop.
		/// </summary>
		public static void Loop()
		{
			if (UnityEngine.Input.GetKeyDown(KeyCode.Escape)) Control.backKeyEvent();
			Control.scripts[Control.nowScenery].Loop();
		}
	}
}
