/*
 * Drives two hint overlays taken from Control.subLayouts: a paper list whose five buttons each
 * load a hint page, and a per-question hint with a give-up button. Initialize must run after those
 * sub-layouts are registered; it caches their children by name and wires the back, give-up and
 * list-button clicks. Hint pages are web-view ads added to AdManager on first use under HintPaper
 * and HintQuestion, then reloaded with a new hint_number. Opening an overlay calls this class's
 * ad-positioning methods, and closing calls GameScript.SetAdPosition.
 */
using UnityEngine;
using com.dornetro.unityLibraries.LS;
using System.Collections.Generic;
using System;

public class Hint
{
	public static GameObject layoutPaper;
	public static GameObject layoutQuestion;
	/// <summary>
	/// These record whether the matching web view has been added, which decides between Add and
	/// ReloadURL.
	/// </summary>
	static private bool paperWebviewInited = false;
	static private bool questionWebviewInited = false;
	public static Dictionary<string,GameObject> layoutPaper_GO = new Dictionary<string, GameObject>();
	public static Dictionary<string,GameObject> layoutQuestion_GO = new Dictionary<string, GameObject>();
	/// <summary>
	/// Starts as an empty delegate so the give-up click can invoke it before any caller assigns
	/// one.
	/// </summary>
	public static Action giveUpAction = delegate(){};
	
	public static void Initialize ()
	{
		layoutPaper = Control.subLayouts["Hint_Paper"];
		layoutQuestion = Control.subLayouts["Hint_Question"];
		
		
		layoutPaper_GO = GameObjectUtils.FindAllChildrenGameObject(layoutPaper);
		layoutQuestion_GO = GameObjectUtils.FindAllChildrenGameObject(layoutQuestion);
		ClickEvent.SetOnClickEvent(layoutPaper_GO["BackArrow"] , delegate(){
			GameScript.SetAdPosition();
			layoutPaper.SetActive(false);
		});
		ClickEvent.SetOnClickEvent(layoutPaper_GO["BottomBack"] , delegate(){
			GameScript.SetAdPosition();
			layoutPaper.SetActive(false);
		});
		ClickEvent.SetOnClickEvent(layoutQuestion_GO["BackArrow"] , delegate(){
			GameScript.SetAdPosition();
			layoutQuestion.SetActive(false);
		});
		ClickEvent.SetOnClickEvent(layoutQuestion_GO["BottomBack"] , delegate(){
			GameScript.SetAdPosition();
			layoutQuestion.SetActive(false);
		});
		ClickEvent.SetOnClickEvent(layoutPaper_GO["OtherGame"] , delegate(){
			Application.OpenURL("http://games.example/category.html?category=escape");
		});
		ClickEvent.SetOnClickEvent(layoutQuestion_GO["OtherGame"] , delegate(){
			Application.OpenURL("http://games.example/category.html?category=escape");
		});
		ClickEvent.SetOnClickEvent(layoutQuestion_GO["BottomGiveup"] , delegate(){
			// The caller's action runs before the overlay closes and the ads are repositioned.
			giveUpAction();
			GameScript.SetAdPosition();
			layoutQuestion.SetActive(false);
		});
		
		
		
		
		//必ず１～５で設定すること
		for(int i = 1 ; i <= 5 ; i++)
		{
			//クロージャーここから
			int i_copy = i;
			// i_copy is declared inside the loop so each delegate captures its own value;
			// capturing i directly would give every button the loop's final value, 6.
			ClickEvent.SetOnClickEvent(layoutPaper_GO["Button"+i_copy] , delegate(){
				OnclickListButton(i_copy);
			});
			//クロージャーここまで
		}
	}
	
	public static void DisplayPaperHint ()
	{
		SetAdPosition();
		// The list buttons' colliders are re-enabled here because OnclickListButton disables all
		// five once a hint is chosen.
		ClickEvent.SetBoxColliderActive(layoutPaper_GO["Button1"] , true);
		ClickEvent.SetBoxColliderActive(layoutPaper_GO["Button2"] , true);
		ClickEvent.SetBoxColliderActive(layoutPaper_GO["Button3"] , true);
		ClickEvent.SetBoxColliderActive(layoutPaper_GO["Button4"] , true);
		ClickEvent.SetBoxColliderActive(layoutPaper_GO["Button5"] , true);
		// Until question4Clear is set, Button5 is moved out and Button5_hatena shown in its place,
		// so the fifth hint cannot be picked.
		if(!Globals.GetFlags("question4Clear"))
		{
			GameScript.ObjectMoveOut(layoutPaper_GO["Button5"]);
			GameScript.ObjectMoveIn(layoutPaper_GO["Button5_hatena"]);
		}
		else
		{
			GameScript.ObjectMoveIn(layoutPaper_GO["Button5"]);
			GameScript.ObjectMoveOut(layoutPaper_GO["Button5_hatena"]);
		}
		layoutPaper.SetActive(true);
		
		
		dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director" , "hint" , string.Empty);
	}
	
	public static void DisplayQuestionHint (int questionNumber)
	{
		SetQuestionAdPosition();
		layoutQuestion.SetActive(true);
		// Question 4 hides the give-up button; every other number shows it.
		if(questionNumber == 4)
		{
			GameScript.ObjectMoveOut(layoutQuestion_GO["BottomGiveup"]);
		}
		else
		{
			GameScript.ObjectMoveIn(layoutQuestion_GO["BottomGiveup"]);
		}
		
		// The first request adds the web view with its URL and placement. Later requests reload
		// that view with the new hint number and show it.
		if(!questionWebviewInited)
		{
			questionWebviewInited = true;
			AdManager.GetInstance().Add (
				new DornetroWebViewAd.ParamSet(){key="HintQuestion"	, url="http://games.example/applicationWebView/escapeFromClassroomAfterSchool/hint_question.html?hint_number="+questionNumber+"&app_id="+com.dornetro.unityLibraries.LS.Globals.dornetroAppId ,y=94,width=720,height=734}
			);
		}
		else
		{
			((DornetroWebViewAd)AdManager.GetInstance().Get("HintQuestion")).ReloadURL("http://games.example/applicationWebView/escapeFromClassroomAfterSchool/hint_question.html?hint_number="+questionNumber+"&app_id="+com.dornetro.unityLibraries.LS.Globals.dornetroAppId);
			AdManager.GetInstance().Get("HintQuestion").Show();
		}
		
		
		
		// Labels are indexed directly by questionNumber, with indexes 0 to 2 empty. A number above
		// 6 throws IndexOutOfRangeException.
		string[] gaStr = new string[]{string.Empty,
			string.Empty,
			string.Empty,
			"3kawa",
			"4tokei",
			"6kawa",
			"5tennbin",
		};
		dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director" , "nazohint" , gaStr[questionNumber]);
		
		
	}
	
	
	public static void OnclickListButton (int buttonNumber)
	{
		// All five colliders are disabled while a hint page is up, so taps cannot reach the list
		// underneath.
		ClickEvent.SetBoxColliderActive(layoutPaper_GO["Button1"] , false);
		ClickEvent.SetBoxColliderActive(layoutPaper_GO["Button2"] , false);
		ClickEvent.SetBoxColliderActive(layoutPaper_GO["Button3"] , false);
		ClickEvent.SetBoxColliderActive(layoutPaper_GO["Button4"] , false);
		ClickEvent.SetBoxColliderActive(layoutPaper_GO["Button5"] , false);
		if(!paperWebviewInited)
		{
			paperWebviewInited = true;
			AdManager.GetInstance().Add (
				new DornetroWebViewAd.ParamSet(){key="HintPaper"	, url="http://games.example/applicationWebView/escapeFromClassroomAfterSchool/hint_paper.html?hint_number="+buttonNumber+"&app_id="+com.dornetro.unityLibraries.LS.Globals.dornetroAppId,y=100,width=720,height=734-14}
			);
		}
		else
		{
			((DornetroWebViewAd)AdManager.GetInstance().Get("HintPaper")).ReloadURL("http://games.example/applicationWebView/escapeFromClassroomAfterSchool/hint_paper.html?hint_number="+buttonNumber+"&app_id="+com.dornetro.unityLibraries.LS.Globals.dornetroAppId);
			AdManager.GetInstance().Get("HintPaper").Show();
		}
	}
	
	public static void SetAdPosition ()
	{
		// Hides the two base ads, then hides each on-demand web view only if it exists. GetIfExist
		// is used for those because they may not have been added yet. Finally the icon ad is shown
		// and moved.
		AdManager am = AdManager.GetInstance();
		am.Get("DornetroAd").Hide();
		am.Get("IMobileBannerAd").Hide();//ゲームに戻ること
		AdBase adBase;
		adBase = am.GetIfExist("HintQuestion");
		if(adBase != null)adBase.Hide();
		adBase = am.GetIfExist("HintPaper");
		if(adBase != null)adBase.Hide();
		adBase = am.GetIfExist("GameClear");
		if(adBase != null)adBase.Hide();
		am.Get("IMobileIconAd").Show();
		// The two methods differ only in this icon offset: -356 here, -368 in SetQuestionAdPosition.
		am.Get("IMobileIconAd").Move(0,-356);
	}
	public static void SetQuestionAdPosition ()
	{
		AdManager am = AdManager.GetInstance();
		am.Get("DornetroAd").Hide();
		am.Get("IMobileBannerAd").Hide();//ゲームに戻ること
		AdBase adBase;
		adBase = am.GetIfExist("HintQuestion");
		if(adBase != null)adBase.Hide();
		adBase = am.GetIfExist("HintPaper");
		if(adBase != null)adBase.Hide();
		adBase = am.GetIfExist("GameClear");
		if(adBase != null)adBase.Hide();
		am.Get("IMobileIconAd").Show();
		am.Get("IMobileIconAd").Move(0,-368);
	}
}
