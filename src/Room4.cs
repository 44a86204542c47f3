/*
 * Drives the fourth room. Initialize caches the children of the room layout and its two detail
 * layouts into static dictionaries and wires clicks; the lamp opens the first detail view and the
 * shelf opens the second. ChangeImagesByFlag turns R4_LampFired, R4_openTana, R4_setBook and
 * paper5Get into which objects are moved in or out across all three layouts. Every state-changing
 * handler calls it after setting a flag. The handlers chain: item 5 lights the lamp, item 6 on the
 * lit lamp reveals a paper, item 7 opens the shelf lock, and item 4 in the open shelf brings out
 * the book and a paper. Item 1 on the scale switches to the Question6 scenery.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.LS;

public class Room4 {

/// <summary>
/// 説明レイアウト1
/// </summary>
public static GameObject detailLayout1;

/// <summary>
/// 説明レイアウト2
/// </summary>
public static GameObject detailLayout2;

public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>(); 
public static Dictionary<string, GameObject> GO_detail1 = new Dictionary<string, GameObject>(); 
public static Dictionary<string, GameObject> GO_detail2 = new Dictionary<string, GameObject>(); 

// 呼出し元で実行されるイニシャライズ関数
public static void Initialize() {

	detailLayout1 = GameObject.Find("Layout_Room4_Detail1");
	detailLayout2 = GameObject.Find("Layout_Room4_Detail2");

	GO = GameObjectUtils.FindAllChildrenGameObject(GameObject.Find("Layout_Room4"));
	GO_detail1 = GameObjectUtils.FindAllChildrenGameObject(detailLayout1);
	GO_detail2 = GameObjectUtils.FindAllChildrenGameObject(detailLayout2);

	// オブジェクトのクリック

	ClickEvent.SetOnClickEvent(GO["Lamp"], delegate(){
		GameScript.SetDetailModeArrow();
		detailLayout1.SetActive(true);
	});
	// Both lamp states open the same detail view, so the lamp stays reachable after it is lit.
	ClickEvent.SetOnClickEvent(GO["Lamp_Fired"], delegate(){
		GameScript.SetDetailModeArrow();
		detailLayout1.SetActive(true);
	});

	ClickEvent.SetOnClickEvent(GO["tana"], delegate(){
		GameScript.SetDetailModeArrow();
		detailLayout2.SetActive(true);
	});

	// 説明用レイアウト内でのクリックイベント

	ClickEvent.SetOnClickEvent(GO_detail1["Lamp"], delegate(){OnClick_Detail1_Lamp (); });
	ClickEvent.SetOnClickEvent(GO_detail1["Lamp_Fired"], delegate(){OnClick_Detail1_Lamp_Fired (); });
	ClickEvent.SetOnClickEvent(GO["Tenbin"], delegate(){OnClick_Tenbin (); });

	ClickEvent.ModificationColliderSize(GO_detail2["Lock"],3.0f,3.0f);
	ClickEvent.SetOnClickEvent(GO_detail2["Lock"], delegate(){OnClick_Detail2_Lock(); });
	ClickEvent.SetOnClickEvent(GO_detail2["Tana"], delegate(){OnClick_Tana(); });

	ClickEvent.ModificationColliderSize(GO["Paper"], 1.0f, 3.0f);
	ClickEvent.SetOnClickEvent(GO["Paper"], delegate(){OnClick_Paper(); });

	// 背景クリック
	ClickEvent.SetOnClickEvent(GO["Background"], delegate(){
		GameScript.StartEventMode(new string[]{
			"text 没什么特别的呢 hohoemi  ",
		});
	});
	ClickEvent.SetOnClickEvent(GO_detail1["Background"], delegate(){
		GameScript.StartEventMode(new string[]{
			"text 没什么特别的 hohoemi     ",
		});
	});
	ClickEvent.SetOnClickEvent(GO_detail2["Background"], delegate(){
		GameScript.StartEventMode(new string[]{
			"text 没什么特别的呢 hohoemi  ",
		});
	});
	ClickEvent.SetOnClickEvent(GO_detail2["OpenLeft"], delegate(){
		GameScript.StartEventMode(new string[]{
			"text 门打开了 hohoemi   ",
		});
	});
	ClickEvent.SetOnClickEvent(GO_detail2["OpenRight"], delegate(){
		GameScript.StartEventMode(new string[]{
			"text 之后要好好关上啊 hohoemi      ",
		});
	});
}

// 呼出し元で実行されるルーム切替え時に呼ばれる関数
public static void OnChangeRoom() {

	// Both detail views are closed on every room change, so the room always opens in room mode.
	detailLayout1.SetActive(false);
	detailLayout2.SetActive(false);

	Control.subLayouts["ItemGet"].SetActive(false);

	GameScript.SetRoomModeArrow();

	ChangeImagesByFlag();
}

/// <summary>
/// フラグによって、配置場所を切り替える
/// </summary>
public static void ChangeImagesByFlag() {
	
	// Hides the item popup on every redraw, as in the other rooms.
	Control.subLayouts["ItemGet"].SetActive(false);
	
	// アイテム
	if(!Globals.GetFlags("R4_LampFired")) {
		GameScript.ObjectMoveOut(GO["Lamp_Fired"]);
		GameScript.ObjectMoveIn(GO["Lamp"]);
	} else {
		GameScript.ObjectMoveIn(GO["Lamp_Fired"]);
		GameScript.ObjectMoveOut(GO["Lamp"]);
	}
	if(!Globals.GetFlags("R4_openTana")) {
		GameScript.ObjectMoveIn(GO["Lock"]);
	} else {
		GameScript.ObjectMoveOut(GO["Lock"]);
	}
	// Paper depends on Book. With setBook false, both are hidden whatever paper5Get says. With
	// setBook true and paper5Get false, both show. With both flags true, only Book shows.
	if(!Globals.GetFlags("R4_setBook")) {
		GameScript.ObjectMoveOut(GO["Book"]);
		GameScript.ObjectMoveOut(GO["Paper"]);
	} else {
		GameScript.ObjectMoveIn(GO["Book"]);
		if(!Globals.GetFlags("paper5Get")) {
			GameScript.ObjectMoveIn(GO["Paper"]);
		} else {
			GameScript.ObjectMoveOut(GO["Paper"]);
		}
	}
	// The enlarged paper views are hidden on every redraw; the paper handlers move them in only
	// after calling this.
	GameScript.ObjectMoveOut(GO["Paper_Big"]);
	
	// 詳細レイアウト
	GameScript.ObjectMoveOut(GO_detail1["Paper_Big"]);
	if(!Globals.GetFlags("R4_LampFired")) {
		GameScript.ObjectMoveOut(GO_detail1["Lamp_Fired"]);
		GameScript.ObjectMoveIn (GO_detail1["Lamp"]);
	} else {
		GameScript.ObjectMoveIn (GO_detail1["Lamp_Fired"]);
		GameScript.ObjectMoveOut(GO_detail1["Lamp"]);
	}
	// Lock and Close show while the shelf is shut, and the two open doors show once R4_openTana is
	// set; the room's own Lock above follows the same flag.
	if(!Globals.GetFlags("R4_openTana")) {
		GameScript.ObjectMoveIn (GO_detail2["Lock"]);
		GameScript.ObjectMoveIn (GO_detail2["Close"]);
		GameScript.ObjectMoveOut(GO_detail2["OpenLeft"]);
		GameScript.ObjectMoveOut(GO_detail2["OpenRight"]);
	} else {
		GameScript.ObjectMoveOut(GO_detail2["Lock"]);
		GameScript.ObjectMoveOut(GO_detail2["Close"]);
		GameScript.ObjectMoveIn (GO_detail2["OpenLeft"]);
		GameScript.ObjectMoveIn (GO_detail2["OpenRight"]);
	}
	if(!Globals.GetFlags("R4_setBook")) {
		GameScript.ObjectMoveOut(GO_detail2["Book"]);
	} else {
		GameScript.ObjectMoveIn (GO_detail2["Book"]);				
	}
}

/* クリックイベント */

public static void OnClick_Detail1_Lamp() {

	// Only item 5, while the lamp is unlit, is spent and lights it; anything else shows the plain
	// description.
	if(Globals.selectedItem == 5 && !Globals.GetFlags("R4_LampFired")) {

		GameScript.LostItem(5);
		Globals.SetFlags("R4_LampFired", true, true);
		ChangeImagesByFlag();
		Sound.PlaySE("Sound/lamp", 1);
		
		GameScript.StartEventMode(new string[]{
			"text 点燃了酒精灯 warai         ",
		});
	} else {
		GameScript.StartEventMode(new string[]{
			"text 普通的酒精灯而已 hohoemi  ",
		});
	}
}

public static void OnClick_Detail1_Lamp_Fired() {
	
	// Only item 6, before paper2Get is set, is spent and shows the enlarged paper; otherwise the
	// already-lit line is shown.
	if(Globals.selectedItem == 6 && !Globals.GetFlags("paper2Get")) {
		
		GameScript.LostItem(6);
		Globals.SetFlags("paper2Get", true, true);
		ChangeImagesByFlag();
		GameScript.ObjectMoveIn(GO_detail1["Paper_Big"]);
		GameScript.StartEventMode(new string[]{
			"voice 13","text 出现字了？！魔法学校真是个奇怪的地方啊@ odoroki    ",
			"voice 14","text 呃…这个、从某种意义上来说是对的吧。但是总觉得有股商业气息♪@ warai    ",
			"voice 15","text …放到追试箱里吧…@ hohoemi       ",
			"changeimagesbyflag()",
		});
		
	} else {
		GameScript.StartEventMode(new string[]{
			"text 火已经点着了 hohoemi "
		});
	}
}

public static void OnClick_Tenbin() {

	// Item 1 leaves for the Question6 scenery while R4_item2Get is unset; no item is spent and no
	// flag is set here.
	if(Globals.selectedItem == 1 && !Globals.GetFlags("R4_item2Get")) {
		Control.changeScenery("Question6");
	} else {
		GameScript.StartEventMode(new string[] {
			"text 有个天秤 hohoemi"
		});
	}
}

public static void OnClick_Detail2_Lock() {
	
	// Item 7 opens the lock once. Items 2 and 1 get their own wrong-key lines. Anything else,
	// including item 7 after opening, gets the generic line.
	if(Globals.selectedItem == 7 && !Globals.GetFlags("R4_openTana")) {
		
		GameScript.LostItem(7);
		Globals.SetFlags("R4_openTana", true, true);
		ChangeImagesByFlag();
		
		GameScript.StartEventMode(new string[]{
			"text 哦哦！打开了♪ warai  ",
		});
		
	} else if(Globals.selectedItem == 2){
		GameScript.StartEventMode(new string[]{
			"text 嗯、打不开。是钥匙拿错了吗？ komari     ",
		});
	} else if(Globals.selectedItem == 1){
		GameScript.StartEventMode(new string[]{
			"text 不知道哪把钥匙才是对的啊・・・ komari     ",
		});
	} else {
		GameScript.StartEventMode(new string[]{
			"text 需要钥匙开锁・・・ komari  ",
		});
	}
}

public static void OnClick_Tana() {

	// While the shelf is locked, clicks here do nothing at all, not even a message.
	if(!Globals.GetFlags("R4_openTana")) {
		return;
	}

	// With the shelf open, item 4 sets the book once. Before that, other items get the empty-shelf
	// line. After the book is set, every click gets the last line.
	if(Globals.selectedItem == 4 && !Globals.GetFlags("R4_setBook")) {

		GameScript.LostItem(4);
		Globals.SetFlags("R4_setBook", true, true);
		ChangeImagesByFlag();
		Sound.PlaySE("Sound/book", 1);

		GameScript.StartEventMode(new string[]{
			"text 这样书就摆放整齐了吧@ hohoemi                   ",
			"text 嗯？书架上有什么东西 odoroki        ",
		});
	} else if(!Globals.GetFlags("R4_setBook")) {
		GameScript.StartEventMode(new string[]{
			"text 只是个普通的书架啊・・・、啥都没有 hohoemi   ",
		});
	} else {
		GameScript.StartEventMode(new string[]{
			"text 书架里没啥特别的 hohoemi  ",
		});
	}
}

public static void OnClick_Paper(){
	
	// Sets paper5Get with no item check; the redraw then hides the small Paper and the enlarged
	// one is moved in after it.
	Globals.SetFlags("paper5Get", true, true);
	ChangeImagesByFlag();
	GameScript.ObjectMoveIn(GO["Paper_Big"]);
	
	GameScript.StartEventMode(new string[]{
		"voice 18","text …乌冬面啊…如果能出来的话我想吃章鱼烧@ hohoemi        ",
		"voice 19","text 还要想答案、明明不是追试题目…♪@ hajirai              ",
		"changeimagesbyflag()"
	});
}

}
