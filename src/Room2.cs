/*
 * Handles the second room the same way. Initialize caches the children of Layout_Room2 and of its
 * single close-up, adjusts two colliders and attaches click handlers. Progress through the door
 * depends on two flags. question4Clear lets OnClick_DoorClose set R2_doorOpen, which swaps the
 * closed door for a second door and reveals Eraser and Item7. question5Clear shows DoorOpen, whose
 * handler plays the ending sequence. ChangeImagesByFlag is the one place that turns these flags
 * into what is shown, and every handler that changes a flag calls it.
 */
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries.LS;

public class Room2 {
	// 変数定義
	public static GameObject detailLayout;
	public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail = new Dictionary<string, GameObject>();

	public static void Initialize(){
		detailLayout = GameObject.Find("Layout_Room2_Detail");
		GO = GameObjectUtils.FindAllChildrenGameObject(GameObject.Find("Layout_Room2"));
		GO_detail = GameObjectUtils.FindAllChildrenGameObject(detailLayout);
		
		// Eraserクリック時の処理
		ClickEvent.ModificationColliderSize(GO["Eraser"], 2, 2);
		// The room's Eraser opens the close-up, while the close-up holds its own Eraser entry with
		// a separate line of dialogue.
		ClickEvent.SetOnClickEvent(GO["Eraser"], delegate(){
			GameScript.SetDetailModeArrow();
			detailLayout.SetActive(true);
		}, UIButtonMessage.Trigger.OnClick);
		// Item6クリック時の処理
		ClickEvent.ModificationColliderSize(GO["Item6"], 3, 1);
		ClickEvent.SetOnClickEvent(GO["Item6"], delegate(){
			OnClick_Item6();
		}, UIButtonMessage.Trigger.OnClick);
		// doorCloseクリック時の処理
		ClickEvent.SetOnClickEvent(GO["DoorClose"], delegate(){
			OnClick_DoorClose();
		}, UIButtonMessage.Trigger.OnClick);
		// Item7クリック時の処理
		ClickEvent.SetOnClickEvent(GO_detail["Item7"], delegate(){
			OnClick_Detail_Item7();
		}, UIButtonMessage.Trigger.OnClick);
		// doorOpenクリック時の処理
		ClickEvent.SetOnClickEvent(GO["DoorOpen"], delegate(){
			// クリア
			OnClick_DoorOpen();
		}, UIButtonMessage.Trigger.OnClick);
		// 背景クリック時
		ClickEvent.SetOnClickEvent(GO["Background"], delegate(){
			GameScript.StartEventMode(new string[] { "text 没什么特别的呢 hohoemi  " });
		}, UIButtonMessage.Trigger.OnClick);
		// 窓クリック時
		ClickEvent.SetOnClickEvent(GO["Window"], delegate(){
			GameScript.StartEventMode(new string[] { "text 其实。打破玻璃也可以、但是这么做就犯规了吧 hohoemi     " });
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["Jikanwari"], delegate(){
			GameScript.StartEventMode(new string[] { "text 下午5点。现在是放学时间了♪ warai  " });
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO_detail["Eraser"], delegate(){
			GameScript.StartEventMode(new string[] { "text 真是让人印象深刻的恶作剧啊 nigawarai " });
		}, UIButtonMessage.Trigger.OnClick);
		// The close-up's background
		ClickEvent.SetOnClickEvent(GO_detail["Background"], delegate(){
			GameScript.StartEventMode(new string[] { "text 没什么稀奇的 hohoemi " });
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["DoorClose2"], delegate(){
			GameScript.StartEventMode(new string[] { "text 为什么教室的门是双重的呢・・・？ hohoemi         " });
		}, UIButtonMessage.Trigger.OnClick);
	}
	
	// 画面遷移時に呼ばれる
	public static void OnChangeRoom(){
		detailLayout.SetActive(false);
		Control.subLayouts["ItemGet"].SetActive(false);
		GameScript.SetRoomModeArrow();
		ChangeImagesByFlag();
	}
	// フラグ状態に応じて画像を変更する
	public static void ChangeImagesByFlag(){
		Control.subLayouts["ItemGet"].SetActive(false);
		// With the door shut, DoorClose alone is shown, and Eraser and the room's Item7 stay
		// hidden.
		if( !Globals.GetFlags("R2_doorOpen") ){
			GameScript.ObjectMoveOut(GO["DoorOpen"]);
			GameScript.ObjectMoveOut(GO["DoorClose2"]);
			GameScript.ObjectMoveIn(GO["DoorClose"]);
			GameScript.ObjectMoveOut(GO["Eraser"]);
			GameScript.ObjectMoveOut(GO["Item7"]);
		}else{
			// DoorOpen is moved out in both branches; the question5Clear test below decides its
			// final state, so it must stay after this block.
			GameScript.ObjectMoveOut(GO["DoorOpen"]);
			GameScript.ObjectMoveIn(GO["DoorClose2"]);
			GameScript.ObjectMoveOut(GO["DoorClose"]);
			GameScript.ObjectMoveIn(GO["Eraser"]);
			// Item7
			if( !Globals.GetFlags("R2_item7Get") ){
				GameScript.ObjectMoveIn(GO["Item7"]);
			}else{
				GameScript.ObjectMoveOut(GO["Item7"]);
			}
		}
		if( !Globals.GetFlags("question5Clear") ){
			GameScript.ObjectMoveOut(GO["DoorOpen"]);
		}else{
			GameScript.ObjectMoveIn(GO["DoorOpen"]);
		}
		// Item6
		if( !Globals.GetFlags("R2_item6Get") ){
			GameScript.ObjectMoveIn(GO["Item6"]);
		}else{
			GameScript.ObjectMoveOut(GO["Item6"]);
		}
		// Item7
		if( !Globals.GetFlags("R2_item7Get") ){
			GameScript.ObjectMoveIn(GO_detail["Item7"]);
		}else{
			GameScript.ObjectMoveOut(GO_detail["Item7"]);
		}
		
	}
	
	// Item6クリック時
	public static void OnClick_Item6(){
		// Same pickup order as in Room1: add the item, set the flag, refresh, then show the popup.
		GameScript.GetItem(6);
		Globals.SetFlags("R2_item6Get", true);
		ChangeImagesByFlag();
		// アイテム取得処理
		ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_6");
		Control.subLayouts["ItemGet"].SetActive(true);
		Sound.PlaySE("Sound/item_get", 1);
		GameScript.StartEventMode(new string[] { "text 这种地方居然夹着一张纸？@ odoroki    ", "text 只是白纸啊。先拿着吧@ hohoemi     ", "changeimagesbyflag()" });
	}
	// doorCloseクリック時
	public static void OnClick_DoorClose(){
		// Before question4Clear the door only gives a remark. Afterwards each click sets
		// R2_doorOpen again and replays the two voiced lines, but once the flag is set, DoorClose
		// is hidden by the refresh.
		if( Globals.GetFlags("question4Clear") ){
			// ドアが開くようにする
			Globals.SetFlags("R2_doorOpen", true);
			ChangeImagesByFlag();
			GameScript.StartEventMode(new string[] { 
				"voice 16", "text 哦哦！出去…啊！@ odoroki     ",
				"voice 17", "text 哎呀、突然掉下来一个黑板擦…啊…还有一道门！？好坑啊… hannnaki         "
			});
		}else{
			GameScript.StartEventMode(new string[] { "text 嗯、门相当坚固 komari     " });
		}
	}
	
	// Item7クリック時処理
	public static void OnClick_Detail_Item7(){
		GameScript.GetItem(7);
		Globals.SetFlags("R2_item7Get", true);
		ChangeImagesByFlag();
		// アイテム取得処理
		ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_7");
		Control.subLayouts["ItemGet"].SetActive(true);
		Sound.PlaySE("Sound/item_get", 1);
		GameScript.StartEventMode(new string[] { "text 是钥匙！@ warai ", "text 怎么会有把钥匙？哎呀♪@ hohoemi     ", "changeimagesbyflag()" });
	}
	// doorOpenクリック時
	public static void OnClick_DoorOpen(){
		// The final GameClear entry is placed after all the voiced lines in the same event list.
		GameScript.StartEventMode(new string[] { 
			"voice 20", "textBig 这次…一定要出去～！谜题在哪里！？…唉、魔法学校真是麻烦重重啊…@ warai       ",
			"voice 21", "textBig 诶？刚刚好像来短信了…@ hohoemi          ",
			"voice 22", "textBig 「一直在欢快的刷A岛、连家里来电话了都没注意」@ hohoemi                 ",
			"voice 23", "textBig 真是的、只要一有空就只知道上网刷A岛！注意魔法学习啊！@ nigawarai           ",
			"voice 24", "textBig 「而且、连约好和我一起回家的事也忘了…！不可原谅啊～！！」@ nigawarai       ",
			"voice 25", "textBig 这么重要的事都能忘！@ nigawarai  ",
			"voice 26", "textBig 有点、太过自由了吧…看你羞愧的样子真有意思、红着脸真可爱。咕嘿嘿…@ warai              ",
			"voice 27", "textBig 唉。笑的时间太长累了。@ hohoemi   ",
			"voice 28", "textBig 那个。…一直帮助我…真是谢谢你了。@ hajirai           ",
			"voice 29", "textBig 喂喂、快点想办法啊～！@ warai            ",
			"voice 30", "textBig 切、汉字和钟上时间的问题、只要再努力想一下我也能得出答案@ hohoemi              ",
			"voice 31", "textBig 你的头脑真好啊。要是没你帮忙的话、我可能会一直被关在教室里吧…@ warai          ",
			"voice 32", "textBig 真是谢谢你。这份恩情我迟早会报答你的。约定好了哦！@ hohoemi   ",
			"voice 33", "textBig 诶嘿嘿、今后也请多指教啦。搭档！@ warai  ",
			"GameClear"
		});
	}
}
