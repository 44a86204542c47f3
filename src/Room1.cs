/*
 * Lets the player explore the first room: it links the room's clickable objects and two close-up
 * views to click handlers, and redraws the room from global progress flags. Initialize finds the
 * room and its close-up layouts by name and indexes their children by name. It must run before
 * OnChangeRoom or any handler, because all of them look objects up in those dictionaries.
 * ChangeImagesByFlag turns the flags into what is shown and also recounts paperGetCount.
 * OnClick_Board reads that cached count, so the board is only correct if a refresh has run since a
 * paper flag last changed.
 */
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries.LS;

public class Room1 {
	// 変数定義
	public static GameObject detailLayout1;
	public static GameObject detailLayout2;
	/// <summary>
	/// Keyed by child object name; a key absent from the scene throws KeyNotFoundException when
	/// looked up, so scene names must match these string literals exactly.
	/// </summary>
	public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail1 = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail2 = new Dictionary<string, GameObject>();
	/// <summary>
	/// Count of set flags among paper1Get through paper5Get, so always 0 to 5; only
	/// ChangeImagesByFlag updates it.
	/// </summary>
	public static int paperGetCount = 0;

	public static void Initialize(){
		detailLayout1 = GameObject.Find("Layout_Room1_Detail1");
		detailLayout2 = GameObject.Find("Layout_Room1_Detail2");
		// Each dictionary is replaced outright here, so the empty instances from the field
		// initializers are never used once Initialize has run.
		GO = GameObjectUtils.FindAllChildrenGameObject(GameObject.Find("Layout_Room1"));
		GO_detail1 = GameObjectUtils.FindAllChildrenGameObject(detailLayout1);
		GO_detail2 = GameObjectUtils.FindAllChildrenGameObject(detailLayout2);
		
		// ToDetail1クリック時の処理
		ClickEvent.SetOnClickEvent(GO["ToDetail1"], delegate(){
			// Arrows switch to detail mode before the close-up appears; OnChangeRoom switches them
			// back with SetRoomModeArrow.
			GameScript.SetDetailModeArrow();
			detailLayout1.SetActive(true);
		}, UIButtonMessage.Trigger.OnClick);
		// ToDetail2クリック時の処理
		ClickEvent.SetOnClickEvent(GO["ToDetail2"], delegate(){
			GameScript.SetDetailModeArrow();
			detailLayout2.SetActive(true);
		}, UIButtonMessage.Trigger.OnClick);
		// Item5クリック時の処理
		ClickEvent.SetOnClickEvent(GO_detail1["Item5"], delegate(){
			OnClick_Detail1_Item5();
		}, UIButtonMessage.Trigger.OnClick);
		// Item1クリック時の処理
		ClickEvent.SetOnClickEvent(GO_detail2["Item1"], delegate(){
			OnClick_Detail2_Item1();
		}, UIButtonMessage.Trigger.OnClick);
		// Paperクリック時の処理
		ClickEvent.SetOnClickEvent(GO["Paper"], delegate(){
			OnClick_Paper();
		}, UIButtonMessage.Trigger.OnClick);
		// ClickBoardクリック時の処理
		ClickEvent.SetOnClickEvent(GO["ClickBoard"], delegate(){
			OnClick_Board();
		}, UIButtonMessage.Trigger.OnClick);
		// Boxクリック時の処理
		ClickEvent.SetOnClickEvent(GO["Box"], delegate(){
			// Flags are tested from the latest question back to the first, so the furthest cleared
			// stage picks the line; with question1Clear and question4Clear both set, the question4
			// line is shown.
			if( Globals.GetFlags("question5Clear") ){
				// ゲームクリアしてます
				GameScript.StartEventMode(new string[] { "text 灯变亮了！这回可以出去了吗？ warai              " });
			}else if( Globals.GetFlags("question4Clear") ){
				GameScript.StartEventMode(new string[] { "text 灯全部点亮了！应该可以出去了吧？ warai      " });
			}else if( Globals.GetFlags("question1Clear") ){
				GameScript.StartEventMode(new string[] { "text 只要解决谜题灯就会亮、也就是说要解开4个谜题喽？ warai            " });
			}else{
				GameScript.StartEventMode(new string[] { "text 追试箱？这是用来干嘛的 odoroki      " });
			}
		}, UIButtonMessage.Trigger.OnClick);
		// 背景クリック時
		ClickEvent.SetOnClickEvent(GO["Background"], delegate(){
			GameScript.StartEventMode(new string[] { "text 没什么特别的呢 hohoemi  " });
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO_detail1["Background"], delegate(){
			GameScript.StartEventMode(new string[] { "text 这是谁的桌子吗？ hohoemi      " });
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO_detail2["Background"], delegate(){
			GameScript.StartEventMode(new string[] { "text 没有异常！诶嘿♪ warai" });
		}, UIButtonMessage.Trigger.OnClick);
	}
	
	// 画面遷移時に呼ばれる
	public static void OnChangeRoom(){
		// Close-ups are hidden first so entering the room always starts from the main view.
		detailLayout1.SetActive(false);
		detailLayout2.SetActive(false);
		// Item handlers leave the ItemGet popup active, so it is switched off here when the room
		// is entered.
		Control.subLayouts["ItemGet"].SetActive(false);
		GameScript.SetRoomModeArrow();
		ChangeImagesByFlag();
		Globals.SetFlags("GameStarted", true);
		// The flag is set right after the intro is queued, so the intro plays only on the first
		// entry to this room.
		if( !Globals.GetFlags("R1_firstEvent") ){
			GameScript.StartEventMode(new string[] { 
				"voice 1", "textBig …还在等同班同学一起参加补考、可是人一直没来…@ komari            ",
				"voice 2", "textBig 你来了啊、真是太好了～！@ nigawarai     ",
				"voice 3", "textBig 呜呜、居然让人家等这么久…怎么能这样…@ hannnaki          ",
				"voice 4", "textBig 必须要解答全部的谜题才能找到出去的钥匙。这个是魔法学校的特殊考试、一起加油吧…！@ komari        ",
				"voice 5", "textBig 本来觉得在魔法学校进行短期留学是很有意思的事、没想到刚来就遇到麻烦了…@ komari         ",
				"voice 6", "textBig 所以说先出去最重要！就算不能依靠魔法、也要想办法出去！@ ikari          "
			});
			Globals.SetFlags("R1_firstEvent", true);
		}
	}
	// フラグ状態に応じて画像を変更する
	public static void ChangeImagesByFlag(){
		// Hiding the popup here means any caller that wants it visible must activate it after
		// calling this method, as the item handlers do.
		Control.subLayouts["ItemGet"].SetActive(false);
		// 紙1
		if( !Globals.GetFlags("paper1Get") ){
			GameScript.ObjectMoveIn(GO["Paper"]);
		}else{
			GameScript.ObjectMoveOut(GO["Paper"]);
		}
		// Paper_Big is hidden on every refresh; OnClick_Paper shows it only after its own refresh.
		GameScript.ObjectMoveOut(GO["Paper_Big"]);
		// 紙の枚数チェック
		paperGetCount = 0;
		if( Globals.GetFlags("paper1Get") ){ paperGetCount += 1; }
		if( Globals.GetFlags("paper2Get") ){ paperGetCount += 1; }
		if( Globals.GetFlags("paper3Get") ){ paperGetCount += 1; }
		if( Globals.GetFlags("paper4Get") ){ paperGetCount += 1; }
		if( Globals.GetFlags("paper5Get") ){ paperGetCount += 1; }
		// 箱の中身
		if( !Globals.GetFlags("question1Clear") ){
			GameScript.ObjectMoveOut(GO["BoxLight1"]);
		}else{
			GameScript.ObjectMoveIn(GO["BoxLight1"]);
		}
		if( !Globals.GetFlags("question2Clear") ){
			GameScript.ObjectMoveOut(GO["BoxLight2"]);
		}else{
			GameScript.ObjectMoveIn(GO["BoxLight2"]);
		}
		if( !Globals.GetFlags("question3Clear") ){
			GameScript.ObjectMoveOut(GO["BoxLight3"]);
		}else{
			GameScript.ObjectMoveIn(GO["BoxLight3"]);
		}
		if( !Globals.GetFlags("question4Clear") ){
			GameScript.ObjectMoveOut(GO["BoxLight4"]);
		}else{
			GameScript.ObjectMoveIn(GO["BoxLight4"]);
		}
		if( !Globals.GetFlags("question5Clear") ){
			GameScript.ObjectMoveOut(GO["BoxLightRed"]);
		}else{
			GameScript.ObjectMoveIn(GO["BoxLightRed"]);
		}
		// 黒板の中身
		if( paperGetCount >= 1 && !Globals.GetFlags("question1Clear") ){
			ImageUtils.ChangeSprite(GO["Chalk"], "room1_chalk_1");
		}else if( paperGetCount >= 2 && !Globals.GetFlags("question2Clear") ){
			ImageUtils.ChangeSprite(GO["Chalk"], "room1_chalk_2");
		}else if( paperGetCount >= 3 && !Globals.GetFlags("question3Clear") ){
			ImageUtils.ChangeSprite(GO["Chalk"], "room1_chalk_3");
		}else if( paperGetCount >= 4 && !Globals.GetFlags("question4Clear") ){
			ImageUtils.ChangeSprite(GO["Chalk"], "room1_chalk_4");
		}else if( paperGetCount >= 5 && !Globals.GetFlags("question5Clear") ){
			ImageUtils.ChangeSprite(GO["Chalk"], "room1_chalk_5");
		}else{
			ImageUtils.ChangeSprite(GO["Chalk"], "room1_chalk_0");
		}
		// Item5
		if( !Globals.GetFlags("R1_item5Get") ){
			GameScript.ObjectMoveIn(GO_detail1["Item5"]);
		}else{
			GameScript.ObjectMoveOut(GO_detail1["Item5"]);
		}
		// Item1
		if( !Globals.GetFlags("R1_item1Get") ){
			GameScript.ObjectMoveIn(GO_detail2["Item1"]);
		}else{
			GameScript.ObjectMoveOut(GO_detail2["Item1"]);
		}
		
	}
	
	// Item5クリック時
	public static void OnClick_Detail1_Item5(){
		// Order matters: the item is added and flagged, the refresh then hides the picked item and
		// the popup, and only after that is the popup filled and shown.
		GameScript.GetItem(5);
		Globals.SetFlags("R1_item5Get", true);
		ChangeImagesByFlag();
		// アイテム取得処理
		ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_5");
		Control.subLayouts["ItemGet"].SetActive(true);
		Sound.PlaySE("Sound/item_get", 1);
		// The last entry names the refresh as an event command placed after both text lines.
		GameScript.StartEventMode(new string[] { "text 这种地方居然有火柴！@ odoroki", "text 先拿着吧说不定有用呢♪@ warai  ", "changeimagesbyflag()" });
	}
	// Item1クリック時
	public static void OnClick_Detail2_Item1(){
		GameScript.GetItem(1);
		Globals.SetFlags("R1_item1Get", true);
		ChangeImagesByFlag();
		// アイテム取得処理
		ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_1");
		Control.subLayouts["ItemGet"].SetActive(true);
		Sound.PlaySE("Sound/item_get", 1);
		GameScript.StartEventMode(new string[] { "text 找到了好多钥匙。@ hohoemi          ", "text 只有一把钥匙是真的？总感觉有些不好办啊@ komari               ", "changeimagesbyflag()" });
	}
	// 紙クリック時
	public static void OnClick_Paper(){
		// Setting paper1Get and refreshing hides the small Paper and raises paperGetCount to at
		// least 1 before the large view is shown.
		Globals.SetFlags("paper1Get", true);
		ChangeImagesByFlag();
		GameScript.ObjectMoveIn(GO["Paper_Big"]);
		// The changeimagesbyflag() entry is placed between the lines, so the refresh it names,
		// which hides Paper_Big and swaps the chalk sprite, comes after the first two lines and
		// before the remark about the board.
		GameScript.StartEventMode(new string[] { 
			"voice 7", "text 完全不懂啊！…难道说！还会有再追试？追追试？哎…@ nigawarai            ",
			"voice 8", "text 呜呜…放到追试箱看看吧…@ komari     ",
			"changeimagesbyflag()",
			"text 诶诶？提交了之后、黑板上的字变了？@ odoroki             ",
			"text 要按照黑板上写的做吗？ komari    "
		});
	}
	// 黒板クリック時
	public static void OnClick_Board(){
		// Same cascade as the chalk sprite, using the cached count; e.g. count 1 with nothing
		// cleared opens Question1. When no question applies, the fallbacks are checked in order:
		// question1 not cleared, then question5, then question4, then any other state.
		if( paperGetCount >= 1 && !Globals.GetFlags("question1Clear") ){
			Control.changeScenery("Question1");
		}else if( paperGetCount >= 2 && !Globals.GetFlags("question2Clear") ){
			Control.changeScenery("Question2");
		}else if( paperGetCount >= 3 && !Globals.GetFlags("question3Clear") ){
			Control.changeScenery("Question3");
		}else if( paperGetCount >= 4 && !Globals.GetFlags("question4Clear") ){
			Control.changeScenery("Question4");
		}else if( paperGetCount >= 5 && !Globals.GetFlags("question5Clear") ){
			Control.changeScenery("Question5");
		}else if( !Globals.GetFlags("question1Clear") ){
			GameScript.StartEventMode(new string[] { "text 只要解开谜题就可以回去？？真的吗？ komari     " });
		}else if( Globals.GetFlags("question5Clear") ){
			GameScript.StartEventMode(new string[] { "text 这次又出现了什么？ hohoemi " });
		}else if( Globals.GetFlags("question4Clear") ){
			GameScript.StartEventMode(new string[] { "text 应该可以出去了吧 hohoemi    " });
		}else{
			GameScript.StartEventMode(new string[] { "text 快点把谜题答案找到吧♪ warai  " });
		}
	}
}
