using UnityEngine;
using com.dornetro.unityLibraries.LS;

/// <summary>
/// Quiz screen with three choices, where only Button2 counts as a clear; giving up from the hint
/// screen counts as a clear too. Question4 is the same quiz with its own right answer.
/// </summary>
public class Question3 : SceneryBase, ISceneryBase
{
	private int questionNumber;
	private int rightButton;

	public Question3 (string layoutName) : this(layoutName, 3, 2){	}

	protected Question3 (string layoutName, int questionNumber, int rightButton) : base(layoutName){
		this.questionNumber = questionNumber;
		this.rightButton = rightButton;
	}

	public void Initialize () {
		for(int i=1;i<=3;i++){
			// Copies the loop variable so each handler keeps its own button number.
			var buttonNumber = i;
			ClickEvent.SetOnClickEvent(Find("Button"+buttonNumber), ()=>{
				Question1.SetAdPosition();
				if(buttonNumber == rightButton){
					Globals.SetFlags("question"+questionNumber+"Clear",true,true);
					Sound.PlaySE("Sound/question_clear",1);
					dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director","clear",questionNumber.ToString());
					Find("Result_Clear").SetActive(true);
				}else{
					Sound.PlaySE("Sound/boo",1);
					Find("Result_Failed").SetActive(true);
				}
			},UIButtonMessage.Trigger.OnClick);
		}
		
		ClickEvent.SetOnClickEvent(Find("BackArrow"), ()=>{
			Control.changeScenery("Game");
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(Find("Hint"), ()=>{
			Hint.DisplayQuestionHint(questionNumber);
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(Find("Result_Clear/ButtonOk"), ()=>{
			Control.changeScenery("Game");
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(Find("Result_Clear/ButtonReview"), ()=>{
			MainScript.OpenReview();
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(Find("Result_Failed/ButtonRetry"), ()=>{
			Question1.ResetGame();
			Find("Result_Failed").SetActive(false);
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(Find("Result_Failed/ButtonBack"), ()=>{
			Control.changeScenery("Game");
		},UIButtonMessage.Trigger.OnClick);
		
		// Question 4 has no give-up (Hint hides its button), so it has no GiveUp panel either.
		if(questionNumber == 4){ return; }
		
		ClickEvent.SetOnClickEvent(Find("GiveUp/ButtonOk"), ()=>{
			Control.changeScenery("Game");
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(Find("GiveUp/ButtonReview"), ()=>{
			MainScript.OpenReview();
		},UIButtonMessage.Trigger.OnClick);
	}
	
	public void OnChangeScenery () {
		Control.SetBackKeyEvent(delegate{
			Control.ChangeSceneryStepBack();
		});
		Find("Result_Failed").SetActive(false);
		Find("Result_Clear").SetActive(false);
		Sound.PlaySE("Sound/question_start",1);
		if(questionNumber == 4){ return; }
		
		Find("GiveUp").SetActive(false);
		// Set on every entry, so the hint screen's give-up always points at this puzzle. Giving up
		// sets the same flag as a clear.
		Hint.giveUpAction = ()=>{
			Globals.SetFlags("question3Clear",true,true);
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director","giveup","3kawa");
			Find("GiveUp").SetActive(true);
			Sound.PlaySE("Sound/boo",1);
		};
	}

	public void Loop () {
	}
}
