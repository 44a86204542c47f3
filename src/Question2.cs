/*
 * Runs a quiz in which the player picks one of six panels and confirms with ButtonOk; only panel 2
 * counts as correct. selectedPanel is static and holds 0 when nothing is picked. A correct answer
 * sets the question2Clear flag, plays the clear sound, sends an analytics event and shows the
 * clear panel; a wrong one shows the failed panel. Ads are handled the same way as in the first
 * quiz.
 */
using UnityEngine;
using com.dornetro.unityLibraries.LS;

public class Question2 : SceneryBase, ISceneryBase
{
	public static int selectedPanel = 0;
	
	public Question2 (string layoutName) : base(layoutName){	}

	public void Initialize () {
		for(int i=1;i<=6;i++){
			// A per-iteration copy is needed because a C# for loop shares i across iterations;
			// capturing i would hand every closure its final value, 7.
			var panelNumber = i;
			ClickEvent.SetOnClickEvent(Find("Panel"+panelNumber), ()=>{
				// Clicking the selected panel deselects it, and clicking any other panel selects
				// that one instead.
				selectedPanel = selectedPanel == panelNumber ? 0 : panelNumber;
				SetPanelImages();
			},UIButtonMessage.Trigger.OnClick);
		}
		
		ClickEvent.SetOnClickEvent(Find("ButtonOk"), ()=>{
			SetAdPosition();
			// Confirming with nothing picked leaves selectedPanel at 0 and counts as a failed
			// answer.
			if(selectedPanel == 2){
				Globals.SetFlags("question2Clear",true,true);
				Sound.PlaySE("Sound/question_clear",1);
				dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director","clear","2");
				Find("Result_Clear").SetActive(true);
			}else{
				Sound.PlaySE("Sound/boo",1);
				Find("Result_Failed").SetActive(true);
			}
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
		Control.SetBackKeyEvent(delegate{
			Control.ChangeSceneryStepBack();
		});
		Find("Result_Failed").SetActive(false);
		Find("Result_Clear").SetActive(false);
		// Clears the pick on every visit, so a choice made on an earlier visit does not carry
		// over.
		selectedPanel = 0;
		ImageUtils.ChangeSprite(Find("Panel1"),"question2_panel1");
		ImageUtils.ChangeSprite(Find("Panel2"),"question2_panel2");
		ImageUtils.ChangeSprite(Find("Panel3"),"question2_panel3");
		ImageUtils.ChangeSprite(Find("Panel4"),"question2_panel4");
		ImageUtils.ChangeSprite(Find("Panel5"),"question2_panel5");
		ImageUtils.ChangeSprite(Find("Panel6"),"question2_panel6");
		SetPanelImages();
		Sound.PlaySE("Sound/question_start",1);
	}

	public void Loop () {
	}
	
	/// <summary>
	/// The selected panel gets its highlighted sprite with the "_h" suffix, so panel 3 becomes
	/// "question2_panel3_h"; all other panels get their plain sprites.
	/// </summary>
	public void SetPanelImages(){
		for(int i=1;i<=6;i++){
			if(i == selectedPanel){
				ImageUtils.ChangeSprite(Find("Panel"+i),"question2_panel" + i +"_h");
			}else{
				ImageUtils.ChangeSprite(Find("Panel"+i),"question2_panel" + i);
			}
		}
	}
	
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
