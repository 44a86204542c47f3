/*
 * Checks the save rules, the item bag, event scripts, item use in rooms and the two puzzles by
 * driving the game through Play, which clears PlayerPrefs and resets globals before each test.
 * Most tests call Continue to load a save built from flags and slot items, tap objects by path
 * tail, then assert on flags, bag slots, sprites and visibility. The tests share static state in
 * Globals, PlayerPrefs and the scene, so they depend on the assembly setting that turns off
 * parallel runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : Play
{
	[Fact]
	public void GlobalsSaveOnlyWhatIsWrittenWithSave()
	{
		// A trailing false changes memory only, so SaveDataLoad below discards paper1Get and slot
		// 1, while the default calls persist paper2Get and slot 2.
		Globals.SetFlags("paper1Get", true, false);
		Globals.SetItemBag(1, 5, false);
		Globals.SetFlags("paper2Get", true);
		Globals.SetItemBag(2, 6);
		Assert.True(Globals.GetFlags("paper1Get"));
		Assert.Equal(0, PlayerPrefs.GetInt("flag_paper1Get", 0));
		Globals.SaveDataLoad();
		Assert.False(Globals.GetFlags("paper1Get"));
		Assert.Equal(0, Globals.GetItemBag(1));
		Assert.True(Globals.GetFlags("paper2Get"));
		Assert.Equal(6, Globals.GetItemBag(2));
		Globals.SaveDataKill();
		Assert.False(Globals.GetFlags("paper2Get"));
		// The default of -1 shows the key was deleted rather than stored as 0.
		Assert.Equal(0, PlayerPrefs.GetInt("ItemBag_2", -1));
	}

	[Fact]
	public void TheBagFillsTheFirstEmptySlotAndDropsWhenFull()
	{
		// Slots hold 1, 0, 3, 4, 6, 7, so item 5 fills slot 2; with all six slots full, item 2 has
		// nowhere to go.
		Continue(new string[0], 1, 0, 3, 4, 6, 7);
		GameScript.GetItem(5);
		Assert.Equal(5, Globals.GetItemBag(2));
		GameScript.GetItem(2);
		Assert.DoesNotContain(2, Enumerable.Range(1, 6).Select(Globals.GetItemBag));
		// Selecting slot 4 after slot 3 resets slot 3 to the base sprite, and tapping the selected
		// slot again clears the selection.
		Tap("ItemArea3", "ItemArea4");
		Assert.Equal(4, Globals.selectedItem);
		Assert.Equal("game_item_base", Sprite("ItemArea3"));
		Tap("ItemArea4");
		Assert.Equal(0, Globals.selectedItem);
		Tap("ItemArea3");
		// Losing the selected item clears the selection, and tapping the now empty slot selects
		// nothing.
		GameScript.LostItem(3);
		Assert.Equal(0, Globals.selectedItem);
		Assert.False(Shows("ItemImage3"));
		Tap("ItemArea3");
		Assert.Equal(0, Globals.selectedItem);
	}

	[Fact]
	public void EventScriptsPauseAndRunTheirCommands()
	{
		Continue(new string[0], 1, 0, 3);
		// A text ending in @ waits for a tap, and only "true" sets a flag, so "yes" leaves
		// paper1Get false.
		GameScript.StartEventMode("text one@ warai", "itemget 5", "unknown 1", "flag paper1Get yes", "flag paper2Get true", "textBig two@", "itemlost 1", "text three");
		Assert.Equal("one", GameScript.textArea.text);
		Assert.Equal("mini_face_warai", Sprite("MiniFace"));
		Assert.Equal(0, Globals.GetItemBag(2));
		Tap("EventModeTapArea");
		Assert.Equal(5, Globals.GetItemBag(2));
		Assert.False(Globals.GetFlags("paper1Get"));
		Assert.True(Globals.GetFlags("paper2Get"));
		Assert.Equal("two", GameScript.textAreaBig.text);
		// textBig empties the small text and hides both character images.
		Assert.Equal("", GameScript.textArea.text);
		Assert.False(Shows("MiniCharacter"));
		Assert.False(Shows("BigCharacter"));
		Tap("EventModeTapArea");
		Assert.Equal(0, Globals.GetItemBag(1));
		Assert.Equal("three", GameScript.textArea.text);
		Assert.False(Shows("EventModeTapArea"));
	}

	[Fact]
	public void ItemsOpenTheirPlacesAndWrongOnesGetRemarks()
	{
		// Slots 1 to 6 hold items 6, 3, 2, 7, 4, 1; from room 1, one left arrow reaches room 4 and
		// a second reaches room 3.
		Continue(new[] { "R4_LampFired" }, 6, 3, 2, 7, 4, 1);
		// Item 1 from slot 6 is wrong for the box, so it gets a remark and the box stays closed.
		Tap("RoomChangeArrowLeft", "RoomChangeArrowLeft", "Layout_Room3/Box", "ItemArea6", "Box_Close");
		Assert.Contains("钥匙", GameScript.textArea.text);
		Assert.False(Globals.GetFlags("R3_boxOpen"));
		EndDialogue();
		Tap("ItemArea3", "Box_Close");
		Assert.True(Shows("Layout_Room3_Detail/Paper"));
		Tap("BackToRoomArrow", "ItemArea2", "Shodo");
		Assert.True(Globals.GetFlags("paper3Get"));
		EndDialogue();
		Tap("RoomChangeArrowRight", "Lamp_Fired", "ItemArea1", "Lamp_Fired");
		Assert.True(Globals.GetFlags("paper2Get"));
		EndDialogue();
		Tap("BackToRoomArrow", "tana", "ItemArea4", "Lock", "ItemArea5", "Tana");
		Assert.True(Globals.GetFlags("R4_openTana"));
		EndDialogue();
		Tap("BackToRoomArrow", "Layout_Room4/Paper");
		Assert.True(Globals.GetFlags("paper5Get"));
		// Each item used on its place has left the bag, so only item 1 remains.
		Assert.Equal(new[] { 0, 0, 0, 0, 0, 1 }, Enumerable.Range(1, 6).Select(Globals.GetItemBag));
	}

	[Fact]
	public void Question5FailsOnEachRuleAndRetryRestoresTheLastGoodState()
	{
		Continue(FirstFourCleared);
		// A boat carrying one child does not move, and its position stays 0.
		Tap("ClickBoard", "LeftKidsA1", "ButtonMove");
		Assert.Equal(0, Question5.boatPosition);
		Tap("LeftKoucho", "ButtonMove");
		Assert.True(Shows("Layout_Question5/Result_Failed"));
		Tap("Result_Failed/ButtonRetry");
		Assert.False(Shows("Layout_Question5/Result_Failed"));
		// Retry returns to the state before the failed move: the boat at 0 with KidsA1 and Koucho
		// aboard past its first entry.
		Assert.Equal(0, Question5.boatPosition);
		Assert.Equal(new[] { "KidsA1", "Koucho" }, Question5.onBoat.Skip(1));
		Tap("OnIkada1", "OnIkada2", "LeftTeacherA", "LeftKidsB1", "ButtonMove");
		Assert.True(Shows("Layout_Question5/Result_Failed"));
		Tap("Result_Failed/ButtonRetry", "Hint", "BottomGiveup");
		Assert.True(Shows("Layout_Question5/GiveUp"));
		// Giving up through the hint still sets the clear flag.
		Assert.True(Globals.GetFlags("question5Clear"));
	}

	[Fact]
	public void Question6WeighsByCountThenByKey3()
	{
		EnterQuestion6();
		// Keys sit at -280 + 80 * (key - 1), so keys 1 and 2 start at -280 and -200; two keys
		// against one tip the scale left.
		DragKey(1, LeftPan);
		DragKey(2, LeftPan);
		DragKey(3, RightPan);
		Tap("ButtonWeigh");
		Assert.Equal("question6_tenbin_left", Sprite("Tenbin"));
		// After weighing, key 1 rests at (-277, 268), not at the (-200, 200) drop point.
		Assert.Equal(new Vector3(-277f, 268f), Object("Key1").transform.localPosition);
		Tap("ButtonOk");
		// One key against key 3 tips right, so key 3 weighs more.
		DragKey(1, LeftPan);
		DragKey(3, RightPan);
		Tap("ButtonWeigh");
		Assert.Equal("question6_tenbin_right", Sprite("Tenbin"));
		Tap("ButtonOk");
		PickKey(1);
		Tap("ButtonJudgment");
		Assert.True(Shows("Layout_Question6/Result_Failed"));
		Assert.False(Globals.GetFlags("question6Clear"));
		Tap("ButtonRetry");
		DragKey(1, LeftPan);
		DragKey(2, RightPan);
		Tap("ButtonWeigh");
		Assert.Equal("question6_tenbin_center", Sprite("Tenbin"));
	}

	[Fact]
	public void Question6StartsOverOnEveryEntry()
	{
		EnterQuestion6();
		DragKey(1, LeftPan);
		Tap("BackArrow", "Tenbin");
		// Re-entering the scale puts key 1 back at its home, (-280, -150).
		Assert.Equal(new Vector3(KeyHome(1), -150f), Object("Key1").transform.localPosition);
		DragKey(1, LeftPan);
		Tap("ButtonWeigh");
		Player.Back();
		Tap("Tenbin");
		DragKey(2, RightPan);
		// Key 2 dropped on the right pan rests at (120, 288).
		Assert.Equal(new Vector3(120f, 288f), Object("Key2").transform.localPosition);
		Tap("ButtonWeigh", "ButtonOk", "ButtonWeigh", "ButtonOk");
		PickKey(1);
		Tap("ButtonJudgment", "ButtonRetry", "ButtonWeigh", "ButtonOk", "ButtonWeigh", "ButtonOk", "ButtonJudgment");
		Assert.False(Shows("Layout_Question6/Result_Failed"));
		Assert.False(Shows("Layout_Question6/Result_Clear"));
		Tap("Hint", "BottomGiveup");
		Assert.True(Shows("Layout_Question6/GiveUp"));
		// Slot 1 held item 1 on entry and holds item 2 after giving up.
		Assert.Equal(2, Globals.GetItemBag(1));
	}
}
