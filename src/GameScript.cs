/*
 * Runs the main game screen: an item bag of six slots, switching among four rooms, and a scripted
 * event mode. Initialize fills the static GO lookup and wires the clicks, so it must run before
 * OnChangeScenery or any static helper that indexes GO. Bag contents and the selected item live in
 * Globals, where 0 means an empty slot, and SetItemBagImage redraws all six slots from them. Event
 * mode feeds space-separated script lines through ProcessEvent; a line that sets eventPause halts
 * the run until a tap on the event area resumes it at eventLine.
 */
using UnityEngine;
using System;
using com.dornetro.unityLibraries.LS;
using System.Collections.Generic;

public class GameScript : SceneryBase, ISceneryBase
{
	public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();
	public static UILabel textArea;
	public static UILabel textAreaBig;
	public static int eventLine = 0;
	public static string[] eventScripts;
	
	public static bool eventPause = false;

	public GameScript (string layoutName) : base(layoutName){
	}

	public void Initialize () {
		Globals.Initialize();
		Room1.Initialize();
		Room2.Initialize();
		Room3.Initialize();
		Room4.Initialize();
		Hint.Initialize();
		
		textArea = Find("Textarea").GetComponent<UILabel>();
		textAreaBig = Find("BigTextarea").GetComponent<UILabel>();
		
		// Keyed by child object name; every later GO["..."] lookup throws KeyNotFoundException if
		// the layout lacks that child.
		GO = GameObjectUtils.FindAllChildrenGameObject(selfLayout);
		
		ClickEvent.SetOnClickEvent(GO["ItemArea1"], ()=>{
			onClickItemBag(1);
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(GO["ItemArea2"], ()=>{
			onClickItemBag(2);
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(GO["ItemArea3"], ()=>{
			onClickItemBag(3);
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(GO["ItemArea4"], ()=>{
			onClickItemBag(4);
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(GO["ItemArea5"], ()=>{
			onClickItemBag(5);
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(GO["ItemArea6"], ()=>{
			onClickItemBag(6);
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(GO["Help"], ()=>{
			Hint.DisplayPaperHint();
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.ModificationColliderSize(GO["RoomChangeArrowLeft"],2f,1f);
		ClickEvent.SetOnClickEvent(GO["RoomChangeArrowLeft"], ()=>{
			// May drop to 0; SetActiveRoomLayout wraps it back to room 4.
			Globals.nowRoom--;
			SetActiveRoomLayout();
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.ModificationColliderSize(GO["RoomChangeArrowRight"],2f,1f);
		ClickEvent.SetOnClickEvent(GO["RoomChangeArrowRight"], ()=>{
			Globals.nowRoom++;
			SetActiveRoomLayout();
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(GO["BackToRoomArrow"], ()=>{
			SetActiveRoomLayout();
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(GO["EventModeTapArea"], ()=>{
			CancelEventPause();
		},UIButtonMessage.Trigger.OnClick);
	}

	public void OnChangeScenery () {
		Control.SetBackKeyEvent(delegate{
			Control.changeSencery("Title");
		});
		SetAdPosition();
		
		// Clears leftover text and pushes the character images and the event tap area off screen
		// before the room is shown.
		textArea.text = string.Empty;
		textAreaBig.text = string.Empty;
		ObjectMoveOut(GO["BigCharacter"]);
		ObjectMoveOut(GO["MiniCharacter"]);
		ObjectMoveOut(GO["EventModeTapArea"]);
		SetItemBagImage();
		SetActiveRoomLayout();
	}

	public void Loop () {
		FaceAnimation.Loop();
	}
	
	/// <summary>
	/// Puts the item in the first empty slot; if all six are full, the item is not stored, but the
	/// images are still redrawn.
	/// </summary>
	public static void GetItem(int itemNumber){
		for(int i = 1;i <= 6;i++){
			if(Globals.GetItemBag(i)==0){
				Globals.SetItemBag(i, itemNumber,true);
				break;
			}
		}
		SetItemBagImage();
	}
	
	/// <summary>
	/// Clears only the first slot holding this item, and always drops the current selection, even
	/// when another item was selected.
	/// </summary>
	public static void LostItem(int itemNumber){
		for(int i = 1;i <= 6;i++){
			if(Globals.GetItemBag(i)==itemNumber){
				Globals.SetItemBag(i, 0,true);
				break;
			}
		}
		Globals.selectedItem = 0;
		SetItemBagImage();
	}
	
	/// <summary>
	/// An empty slot's item image is parked at x = 1500; a filled one sits at x = -405 + 95 * i, so
	/// slot 1 is at -310 and slot 6 at 165.
	/// </summary>
	public static void SetItemBagImage(){
		for(int i = 1;i <= 6;i++){
			if(Globals.GetItemBag(i)==0){
				GO["ItemImage"+i].transform.localPosition = new Vector3(1500f,0f,0f);
				ImageUtils.ChangeSprite(GO["ItemArea"+i],"game_item_base");
			}else{
				GO["ItemImage"+i].transform.localPosition = new Vector3(-405+95*i,510f,0f);
				ImageUtils.ChangeSprite(GO["ItemImage"+i],"game_item"+Globals.GetItemBag(i));
				// Compares item numbers, not slot indexes, so two slots holding the same item are
				// both highlighted.
				if(Globals.GetItemBag(i) == Globals.selectedItem){
					ImageUtils.ChangeSprite(GO["ItemArea"+i],"game_item_base_selected");
				}else{
					ImageUtils.ChangeSprite(GO["ItemArea"+i],"game_item_base");
				}
			}
		}
	}
	
	/// <summary>
	/// Clicking an empty slot does nothing; clicking the selected item deselects it, and any other
	/// click selects it.
	/// </summary>
	public static void onClickItemBag(int number){
		if(Globals.GetItemBag(number) == 0){
			return;
		}
		if(Globals.GetItemBag(number) == Globals.selectedItem){
			Globals.selectedItem = 0;
		}else{
			Globals.selectedItem = Globals.GetItemBag(number);
		}
		SetItemBagImage();
	}
	
	
	public static void SetRoomModeArrow(){
		ObjectMoveIn(GO["RoomChangeArrowLeft"]);
		ObjectMoveIn(GO["RoomChangeArrowRight"]);
		ObjectMoveOut(GO["BackToRoomArrow"]);
	}
	
	public static void SetDetailModeArrow(){
		ObjectMoveOut(GO["RoomChangeArrowLeft"]);
		ObjectMoveOut(GO["RoomChangeArrowRight"]);
		ObjectMoveIn(GO["BackToRoomArrow"]);
	}
	
	public static void SetArrowOff(){
		ObjectMoveOut(GO["RoomChangeArrowLeft"]);
		ObjectMoveOut(GO["RoomChangeArrowRight"]);
		ObjectMoveOut(GO["BackToRoomArrow"]);
	}
	
	/// <summary>
	/// Wraps one step each way: 5 becomes 1, and anything below 1 becomes 4. The room's
	/// OnChangeRoom runs before its layout is activated and the other three are deactivated.
	/// </summary>
	public static void SetActiveRoomLayout(){
		if(Globals.nowRoom > 4){
			Globals.nowRoom = 1;
		}else
		if(Globals.nowRoom < 1){
			Globals.nowRoom = 4;
		}
		
		if(Globals.nowRoom == 1){
			Room1.OnChangeRoom();
		}else
		if(Globals.nowRoom == 2){
			Room2.OnChangeRoom();
		}else
		if(Globals.nowRoom == 3){
			Room3.OnChangeRoom();
		}else
		if(Globals.nowRoom == 4){
			Room4.OnChangeRoom();
		}
		
		Control.subLayouts["Room"+Globals.nowRoom].SetActive(true);
		for(int i=1;i<=4;i++){
			if(i == Globals.nowRoom){continue;}
			Control.subLayouts["Room"+i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Resets the cursor and pause flag and shows the tap area, which then catches the tap that
	/// resumes a paused run.
	/// </summary>
	public static void StartEventMode(params string[] eventSetting){
		eventLine = 0;
		eventScripts = eventSetting;
		eventPause = false;
		
		ObjectMoveIn(GO["EventModeTapArea"]);
		
		for(int i=0; i<eventScripts.Length; i++){
			ProcessEvent(eventScripts[i]);
			// Advanced before the pause check, so resuming starts after the pausing line. With
			// three lines and a pause at index 1, eventLine is 2 and the tap runs index 2.
			eventLine++;
			if(eventPause){return;}
		}
		EndEventMode();
	}
	
	public static void CancelEventPause(){
		eventPause = false;
		
		for(int i=eventLine; i<eventScripts.Length; i++){
			ProcessEvent(eventScripts[i]);
			eventLine++;
			if(eventPause){return;}
		}

		EndEventMode();
	}
	
	/// <summary>
	/// Runs when the last line finishes without a pause, hiding the tap area and big character and
	/// stopping sound effect channel 0.
	/// </summary>
	public static void EndEventMode(){
		eventPause = false;
		ObjectMoveOut(GO["EventModeTapArea"]);
		ObjectMoveOut(GO["BigCharacter"]);
		textAreaBig.text = string.Empty;
		Sound.StopSE(0);
	}
	
	/// <summary>
	/// The parameter hides the static eventLine. Only the command word is lowercased; unknown
	/// commands are ignored, and itemget and itemlost throw if their argument is missing or not an
	/// integer.
	/// </summary>
	public static void ProcessEvent(string eventLine){
		string[] eventInfo = eventLine.Split(' ');
		eventInfo[0] = eventInfo[0].ToLower();
		switch(eventInfo[0]){
		case "text": ScriptEvent.text(eventInfo);break;
		case "textbig": ScriptEvent.textbig(eventInfo); break;
		case "itemget": GetItem(int.Parse(eventInfo[1]));break;
		case "itemlost": LostItem(int.Parse(eventInfo[1]));break;
		case "flag": ScriptEvent.flag(eventInfo); break;
		case "voice": ScriptEvent.voice(eventInfo); break;
		case "changeimagesbyflag()": ScriptEvent.CallChangeImagesByFlag(); break;
		case "gameclear": Control.changeSencery("Clear"); break;
		default:break;
		}
	}
	
	public static void ObjectMoveOut(UISprite US){
		ObjectMoveOut(US.transform);
	}
	
	public static void ObjectMoveOut(GameObject GO){
		ObjectMoveOut(GO.transform);
	}
	
	/// <summary>
	/// Hides by moving the object to local x = 1500, out of view, instead of deactivating it.
	/// </summary>
	public static void ObjectMoveOut(Transform TF){
		TF.localPosition = new Vector3(1500f,0f,0f);
	}
	
	public static void ObjectMoveIn(UISprite US){
		ObjectMoveIn(US.transform);
	}
	
	public static void ObjectMoveIn(GameObject GO){
		ObjectMoveIn(GO.transform);
	}
	
	/// <summary>
	/// Shows by returning the object to its local origin, so shown objects are placed at 0,0,0 in
	/// their parent.
	/// </summary>
	public static void ObjectMoveIn(Transform TF){
		TF.localPosition = new Vector3(0f,0f,0f);
	}
	
	/// <summary>
	/// Hides the other screens' ads; the three hint and clear ones are checked for null first,
	/// since GetIfExist can return nothing. It then shows one icon ad at y = -465.
	/// </summary>
	public static void SetAdPosition(){
		var am = AdManager.GetInstance();
		am.Get("DornetroAd").Hide();
		am.Get("IMobileBannerAd").Hide();
		am.Get("IMobileIconAd2").Hide();
		var hintQuestionAd = am.GetIfExist("HintQuestion");
		if(hintQuestionAd != null) hintQuestionAd.Hide();
		var hintPaperAd = am.GetIfExist("HintPaper");
		if(hintPaperAd != null) hintPaperAd.Hide();
		var gameClearAd = am.GetIfExist("GameClear");
		if(gameClearAd != null) gameClearAd.Hide();
		am.Get("IMobileIconAd").Show();
		am.Get("IMobileIconAd").Move(0,-465);
	}
}
