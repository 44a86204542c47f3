/*
 * A Unity component whose Start boots the screen framework. It sets app identifiers and a 720 by
 * 1120 base stage, then registers each screen's layout object and script under one name in
 * LS.Control, along with the room, dialog and hint sub-layouts. It then adds the ad slots, starts
 * analytics, and calls LS.GameStart last with Title as the first screen. Update forwards every
 * frame to LS.Loop.
 */
using UnityEngine;
using com.dornetro.unityLibraries.LS;

public class MainScript : MonoBehaviour
{
	void Start ()
	{
		//---DornetroUnityLibraries---
		dornetroUnityPlugin2.Initialize();
		LS.Globals.init();
		LS.Globals.SetDornetroAppIDs("YOUR_APP_ID" , "YOUR_SUB_APP_ID");
		LS.Globals.dornetroAppCategory = "moe";
		LS.Globals.androidPackage = "com.MIVATRA.escapeFromClassroomAfterSchool";
		LS.Globals.appAppleId = string.Empty;
		
		dornetroUnityPlugin2.BASE_WIDTH = 720f;
		dornetroUnityPlugin2.BASE_HEIGHT = 1120f;
		// GameObject.Find matches only active objects by name and returns null otherwise. Camera,
		// Layout_LS and every layout name used in Start must therefore match active scene objects
		// here.
		dornetroUnityPlugin2.setStageSizeFitBaseSize(GameObject.Find("Camera"));
		LS.Set_LS_Layout(GameObject.Find("Layout_LS"));
		LS.Set_LS_AtlasFromHierarchy(GameObject.Find("Layout_LS").GetComponent<UIAtlas>());
		
		// フェードインの黒幕を素早く消す
		LS.Effect.InstantBlackOut();
		
		LS.Control.SetChildrenActive(GameObject.Find("Camera") , true);
		//---/DornetroUnityLibraries---
		
		LS.Control.layouts["Title"] = GameObject.Find("Layout_Title");
		// Each screen is registered as a pair under one key: the scene layout in layouts and a
		// script built from the layout's object name. gameFirstSencery names one of those keys.
		LS.Control.scripts["Title"] = new TitleScript("Layout_Title");
		LS.Control.layouts["Game"] = GameObject.Find("Layout_Game");
		LS.Control.scripts["Game"] = new GameScript("Layout_Game");
		LS.Control.layouts["Clear"] = GameObject.Find("Layout_Clear");
		LS.Control.scripts["Clear"] = new ClearScript("Layout_Clear");
		
		LS.Control.layouts["Question1"] = GameObject.Find("Layout_Question1");
		LS.Control.scripts["Question1"] = new Question1("Layout_Question1");
		LS.Control.layouts["Question2"] = GameObject.Find("Layout_Question2");
		LS.Control.scripts["Question2"] = new Question2("Layout_Question2");
		LS.Control.layouts["Question3"] = GameObject.Find("Layout_Question3");
		LS.Control.scripts["Question3"] = new Question3("Layout_Question3");
		LS.Control.layouts["Question4"] = GameObject.Find("Layout_Question4");
		LS.Control.scripts["Question4"] = new Question4("Layout_Question4");
		LS.Control.layouts["Question5"] = GameObject.Find("Layout_Question5");
		LS.Control.scripts["Question5"] = new Question5("Layout_Question5");
		LS.Control.layouts["Question6"] = GameObject.Find("Layout_Question6");
		LS.Control.scripts["Question6"] = new Question6("Layout_Question6");
		
		// Other code reads sub-layouts by these keys; Hint.Initialize, for example, reads
		// Hint_Paper and Hint_Question, so the keys must stay in step.
		LS.Control.subLayouts["Room1"] = GameObject.Find("Layout_Room1");
		LS.Control.subLayouts["Room1_Detail1"] = GameObject.Find("Layout_Room1_Detail1");
		LS.Control.subLayouts["Room1_Detail2"] = GameObject.Find("Layout_Room1_Detail2");
		LS.Control.subLayouts["Room2"] = GameObject.Find("Layout_Room2");
		LS.Control.subLayouts["Room2_Detail"] = GameObject.Find("Layout_Room2_Detail");
		LS.Control.subLayouts["Room3"] = GameObject.Find("Layout_Room3");
		LS.Control.subLayouts["Room3_Detail"] = GameObject.Find("Layout_Room3_Detail");
		LS.Control.subLayouts["Room4"] = GameObject.Find("Layout_Room4");
		LS.Control.subLayouts["Room4_Detail1"] = GameObject.Find("Layout_Room4_Detail1");
		LS.Control.subLayouts["Room4_Detail2"] = GameObject.Find("Layout_Room4_Detail2");
		LS.Control.subLayouts["Title_Dialog"] = GameObject.Find("Layout_Title_Dialog");
		LS.Control.subLayouts["ItemGet"] = GameObject.Find("Layout_ItemGet");
		
		LS.Control.subLayouts["Hint_Paper"] = GameObject.Find("Layout_Hint_Paper");
		LS.Control.subLayouts["Hint_Question"] = GameObject.Find("Layout_Hint_Question");
		

		LS.Control.gameFirstSencery = "Title";
		
		
		
		AdManager adManager = AdManager.GetInstance();
		adManager.Init(0);
		// Hint's ad-positioning methods fetch DornetroAd, IMobileBannerAd and IMobileIconAd with
		// Get, not GetIfExist, so those keys must be registered here before any hint opens.
		adManager.Add (
			new IMobileIconAd.ParamSet(){key="IMobileIconAd"	, android_mediaId=0, android_spotId=0, iOS_mediaId=0, iOS_spotId=0}
			,new IMobileIconAd.ParamSet(){key="IMobileIconAd2"	, android_mediaId=0, android_spotId=0, iOS_mediaId=0, iOS_spotId=0}
			,new IMobileBannerAd.ParamSet(){key="IMobileBannerAd"	, android_mediaId=0, android_spotId=0, iOS_mediaId=0, iOS_spotId=0}
			,new DornetroWebViewAd.ParamSet(){key="DornetroAd"}
		);
		adManager.HideAll();
		
		
		Sound.SetBGMVolume(0.7f);
		
		
		dornetroUnityPlugin2.startGoogleAnalytics("UA-00000000-0");
		dornetroUnityPlugin2.sendGoogleAnalyticsEvent("forProgrammer" , "start" , "mainScript");
		
		AppStartTimeRectangleAd.waitingFirstLoop = true;
		FiveStarReview.waitingFirstLoop = true;
		
		LS.debugMode = false;
		// GameStart comes last, after every layout, script, sub-layout and ad slot is in place.
		LS.GameStart();
	}
	
	void Update ()
	{
		LS.Loop();
	}
	
	
	public static void GameQuit ()
	{
		AppFinishTimeConfirmAd.Run();
	}
	public static void OpenReview ()
	{
		// Builds a market: URI from the package name set in Start.
		Application.OpenURL("market://details?id=" + LS.Globals.androidPackage);
	}
}
