/*
 * Runs a three-answer quiz in which only Button3 is correct. Answering shows the two banner ads
 * and either the clear panel, which sets the question1Clear flag, plays the clear sound and sends
 * an analytics event, or the failed panel with a boo sound. Retry hides those ads and the failed
 * panel so the player can answer again. OnChangeScenery hides both result panels each time the
 * screen opens.
 */
using UnityEngine;
using com.dornetro.unityLibraries.LS;

public class Question1 : SceneryBase, ISceneryBase
{
	public Question1 (string layoutName) : base(layoutName){	}

	public void Initialize () {
		ClickEvent.SetOnClickEvent(Find("Button1"), ()=>{
			SetAdPosition();
			Sound.PlaySE("Sound/boo",1);
			Find("Result_Failed").SetActive(true);
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(Find("Button2"), ()=>{
			SetAdPosition();
			Sound.PlaySE("Sound/boo",1);
			Find("Result_Failed").SetActive(true);
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(Find("Button3"), ()=>{
			SetAdPosition();
			Globals.SetFlags("question1Clear",true,true);
			Sound.PlaySE("Sound/question_clear",1);
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director","clear","1");
			Find("Result_Clear").SetActive(true);
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(Find("BackArrow"), ()=>{
			Control.changeScenery("Game");
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(Find("Result_Clear/ButtonOk"), ()=>{
			Control.changeScenery("Game");
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(Find("Result_Clear/ButtonReview"), ()=>{
			MainScript.OpenReview();
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(Find("Result_Failed/ButtonRetry"), ()=>{
			ResetGame();
			Find("Result_Failed").SetActive(false);
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(Find("Result_Failed/ButtonBack"), ()=>{
			Control.changeScenery("Game");
		},UIButtonMessage.Trigger.OnClick);
	}
	
	public void OnChangeScenery () {
		// The hardware back key steps back to the previous scenery instead of going straight to
		// the game screen.
		Control.SetBackKeyEvent(delegate{
			Control.ChangeSceneryStepBack();
		});
		Find("Result_Failed").SetActive(false);
		Find("Result_Clear").SetActive(false);
		Sound.PlaySE("Sound/question_start",1);
	}

	public void Loop () {
	}
	
	/// <summary>
	/// Undoes SetAdPosition by hiding the two banners before the failed panel closes.
	/// </summary>
	public static void ResetGame(){
		AdManager am = AdManager.GetInstance();
		am.Get("DornetroAd").Hide();
		am.Get("IMobileBannerAd").Hide();
	}
	
	public static void SetAdPosition(){
		AdManager am = AdManager.GetInstance();
		am.Get("DornetroAd").Show();
		am.Get("DornetroAd").Move(0,472);
		am.Get("IMobileBannerAd").Show();
		am.Get("IMobileBannerAd").Move(0,-290);
	}
}
