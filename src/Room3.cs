/*
 * Drives the third room. Initialize must run first: it caches the children of the room layout and
 * its detail layout by name into static dictionaries and wires their click handlers. OnChangeRoom
 * closes the detail view and item popup, then redraws. ChangeImagesByFlag is the one place that
 * maps saved flags to which objects are moved in or out. Each click handler changes flags or items
 * and then calls it, and event scripts call it again through their changeimagesbyflag() step. Item
 * 3 is picked up here and spent on Shodo, while item 2 opens the box in the detail view.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.LS;

public class Room3 {

/// <summary>
/// 説明用レイアウト
/// </summary>
public static GameObject detailLayout;

/// <summary>
/// Keyed by child name; indexing with a name that is not present throws, so every key used below
/// must exist in the scene.
/// </summary>
public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>(); 
public static Dictionary<string, GameObject> GO_detail = new Dictionary<string, GameObject>(); 

// 呼出し元で実行されるイニシャライズ関数
public static void Initialize() {

	detailLayout = GameObject.Find("Layout_Room3_Detail");

	// Replaces the empty dictionaries created at field initialization, so no lookup may run before
	// Initialize.
	GO = GameObjectUtils.FindAllChildrenGameObject(GameObject.Find("Layout_Room3"));
	GO_detail = GameObjectUtils.FindAllChildrenGameObject(detailLayout);

	// 机クリック
	ClickEvent.SetOnClickEvent(GO["Box"], delegate(){
		GameScript.SetDetailModeArrow();
		detailLayout.SetActive(true);
	});

	ClickEvent.ModificationColliderSize(GO["Item3"], 1.0f, 3.0f);
	ClickEvent.SetOnClickEvent(GO["Item3"], delegate(){OnClick_Item3 (); });

	ClickEvent.SetOnClickEvent(GO["Shodo"], delegate(){OnClick_Shodo (); });

	// 説明用レイアウト内でのクリックイベント

	ClickEvent.SetOnClickEvent(GO_detail["Box_Close"], delegate(){OnClick_Detail_Box_Close (); });
	ClickEvent.SetOnClickEvent(GO_detail["Paper"], delegate(){OnClick_Detail_Paper (); });

	ClickEvent.SetOnClickEvent(GO["Item4"], delegate(){OnClick_Item4 (); });

	// 背景クリック
	ClickEvent.SetOnClickEvent(GO["Background"], delegate(){
		GameScript.StartEventMode(new string[]{
			"text 没有什么异常！ warai ",
		});
	});

	// 机の中のもの
	ClickEvent.SetOnClickEvent(GO["Tana"], delegate(){
		GameScript.StartEventMode(new string[]{
			"text 整齐的放着三本书 hohoemi   ",
		});
	});
	ClickEvent.SetOnClickEvent(GO["Tenji"], delegate(){
		GameScript.StartEventMode(new string[]{
			"text 这应该是练字的成果吧、全部都写着「猫爪」 hohoemi      ",
		});
	});

	// 机の中のレイアウト
	ClickEvent.SetOnClickEvent(GO_detail["Background"], delegate(){
		GameScript.StartEventMode(new string[]{
			"text 没什么稀奇的 hohoemi ",
		});
	});
}

// 呼出し元で実行されるルーム切替え時に呼ばれる関数
public static void OnChangeRoom() {

	// Closes the detail view so a room change always starts in room mode, matching the arrow
	// switch below.
	detailLayout.SetActive(false);

	Control.subLayouts["ItemGet"].SetActive(false);

	GameScript.SetRoomModeArrow();

	ChangeImagesByFlag();
}


/// <summary>
/// ゲームフラグによって、配置画像を切り替える
/// </summary>
public static void ChangeImagesByFlag() {

	// Hides the item popup on every redraw, so a popup opened by a pickup closes when the event
	// script's final changeimagesbyflag() step runs.
	Control.subLayouts["ItemGet"].SetActive(false);

	// アイテム
	if(!Globals.GetFlags("R3_item3Get")) {
		GameScript.ObjectMoveIn(GO["Item3"]);
	} else {
		GameScript.ObjectMoveOut(GO["Item3"]);
	}
	if(!Globals.GetFlags("R3_item4Get")) {
		GameScript.ObjectMoveIn(GO["Item4"]);
	} else {
		GameScript.ObjectMoveOut(GO["Item4"]);
	}
	if(!Globals.GetFlags("paper3Get")) {
		GameScript.ObjectMoveIn(GO["Shodo"]);
	} else {
		GameScript.ObjectMoveOut(GO["Shodo"]);
	}
	// The enlarged paper is hidden on every redraw; OnClick_Shodo moves it in after calling this,
	// so it stays until the script's closing redraw.
	GameScript.ObjectMoveOut(GO["Paper_Big"]);

	// 詳細レイアウト
	GameScript.ObjectMoveOut(GO_detail["Paper_Big"]);
	// While the box is closed, Paper stays hidden whatever paper4Get says; once R3_boxOpen is set,
	// Paper shows until paper4Get is set.
	if(!Globals.GetFlags("R3_boxOpen")) {
		GameScript.ObjectMoveOut(GO_detail["Box_Open"]);
		GameScript.ObjectMoveIn (GO_detail["Box_Close"]);
		GameScript.ObjectMoveOut(GO_detail["Paper"]);
	} else {
		if(!Globals.GetFlags("paper4Get")) {
			GameScript.ObjectMoveIn(GO_detail["Paper"]);
		} else {
			GameScript.ObjectMoveOut(GO_detail["Paper"]);
		}
		GameScript.ObjectMoveIn (GO_detail["Box_Open"]);
		GameScript.ObjectMoveOut(GO_detail["Box_Close"]);
	}

}

/* クリックイベント */

public static void OnClick_Item3() {

	// The item is added and its flag set before the redraw, so the redraw already moves Item3 out.
	GameScript.GetItem(3);

	Globals.SetFlags("R3_item3Get", true, true);

	ChangeImagesByFlag();

	ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_3");
	Control.subLayouts["ItemGet"].SetActive(true);
	Sound.PlaySE("Sound/item_get", 1);

	GameScript.StartEventMode(new string[]{
		"text 嗯嗯、这是个钉子啊@ hohoemi ",
		"text 不知道什么时候会用到♪@ warai   ",
		"changeimagesbyflag()",
	});
}

public static void OnClick_Shodo() {

	// Only item 3, used before paper3Get is set, spends the item; any other selection, or a
	// repeat, shows the fallback line.
	if(Globals.selectedItem == 3 && !Globals.GetFlags("paper3Get")) {

		GameScript.LostItem(3);
		Globals.SetFlags("paper3Get", true, true);
		ChangeImagesByFlag();
		// Moved in after the redraw, because the redraw hides Paper_Big.
		GameScript.ObjectMoveIn(GO["Paper_Big"]);

		GameScript.StartEventMode(new string[]{
			"voice 11","text …虽然不知道有什么用、但是我们还没忙到要借猫的手@ hohoemi   ",
			"voice 12","text 放到追试箱里吧…哈哈@ nigawarai      ",
			"changeimagesbyflag()",
		});

	} else {
		GameScript.StartEventMode(new string[] {
			"text 诶诶？这张不同啊？ nigawarai     ",
		} );
	}
}

public static void OnClick_Detail_Box_Close() {

	// Item 2 opens the box once. Items 7 and 1 get their own lines. Anything else, including item
	// 2 after opening, gets the locked line.
	if(Globals.selectedItem == 2 && !Globals.GetFlags("R3_boxOpen")) {

		GameScript.LostItem(2);
		Globals.SetFlags("R3_boxOpen", true, true);
		ChangeImagesByFlag();

	} else if(Globals.selectedItem == 7) {

		GameScript.StartEventMode(new string[]{
			"text 诶呀，钥匙不对 komari      ",
		});

	} else if(Globals.selectedItem == 1) {

		GameScript.StartEventMode(new string[]{
			"text 到底是哪把钥匙呢？真让人头疼啊 komari        ",
		});

	} else {

		GameScript.StartEventMode(new string[] {
			"text 啊、是锁住的啊 komari     ",
		}
		);
	}
}

public static void OnClick_Detail_Paper(){

	// No item check here; the flag makes the redraw hide Paper in the opened box.
	Globals.SetFlags("paper4Get", true, true);
	ChangeImagesByFlag();
	GameScript.ObjectMoveIn(GO_detail["Paper_Big"]);

	GameScript.StartEventMode(new string[]{
		"voice 9","text …好简单啊、写啊写啊写啊写啊…哦哦！写满了！@ nigawarai            ",
		"voice 10","text 手心都冒汗了…有点太过拼命了。放到追试箱里去吧@ hohoemi                  ",
		"changeimagesbyflag()",
	});
}

public static void OnClick_Item4() {

	GameScript.GetItem(4);

	Globals.SetFlags("R3_item4Get", true, true);

	ChangeImagesByFlag();

	ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_4");
	Control.subLayouts["ItemGet"].SetActive(true);
	Sound.PlaySE("Sound/item_get", 1);

	GameScript.StartEventMode(new string[]{
		"text 各式各样的书啊@ hohoemi",
		"text 好不容易拿到的@ hohoemi     ",
		"changeimagesbyflag()",
	});
}

}
