/*
 * Drives the game through the console player and checks what the player prints, what PlayerPrefs
 * holds, the game's Globals flags and bag, sprite names and Sound.playing. Each fact plays one
 * part of the game end to end: the title, the opening dialogue, saving and continuing, the sound
 * switch, links, the back key, rooms and close-ups, items, the board, each puzzle, hints and the
 * ending. Player.Start only clears GameObject.scene and reloads the hierarchy. PlayerPrefs keeps
 * its values in memory and in its file, and Sound.playing and the ads stay as they were. That is
 * why a test can call Start partway through and still see the saved game.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.dornetro.unityLibraries.LS;
using Xunit;

/// <summary>
/// One test for each job the game offers, driven through the player.
/// </summary>
public class JobTests : Play
{
	/// <summary>
	/// Papers 1 to 3 found and puzzles 1 and 2 solved. By the board's rule (next papers, next-1
	/// clears), this is next = 3, so ClickBoard opens Question3.
	/// </summary>
	private static readonly string[] FirstThreePuzzles = { "paper1Get", "paper2Get", "paper3Get", "question1Clear", "question2Clear" };

	/// <summary>
	/// Continues a game after question 5 and plays the ending dialogue up to the clear screen.
	/// </summary>
	private static int ReachClearScreen()
	{
		Continue(new[] { "question5Clear" });
		Tap("RoomChangeArrowRight", "DoorOpen");
		var lines = 0;
		// Taps once for each line while the tap area is shown and counts the taps. The ending test
		// expects 14 taps before the Clear screen.
		for (; Shows("EventModeTapArea"); lines++) Tap("EventModeTapArea");
		return lines;
	}

	[Fact]
	public void StartShowsTheTitle()
	{
		var screen = Player.Show();
		Assert.StartsWith("screen Title\n", screen);
		// Show writes a bare path followed by a newline only for an object at 0,0 with no sprite
		// name and no label text. Each match therefore also checks that the button has none of
		// these.
		foreach (var button in new[] { "ButtonStart", "ButtonContinue", "ButtonOtherGame", "ButtonProfile" }) Assert.Contains("Layout_Title/" + button + "\n", screen);
		Assert.Contains("Layout_Title/SoundSwitch [sound_on]\n", screen);
		// A line that ends right after the coordinates means the ad is not a web view or has no
		// url.
		Assert.Contains("ad IMobileBannerAd at 0,-510\n", screen);
		Assert.Contains("ad DornetroAd at 0,-372\n", screen);
		// Show skips invisible objects, and every child's path begins with the layout name. So no
		// part of the dialog may be visible.
		Assert.DoesNotContain("Layout_Title_Dialog", screen);
	}

	[Fact]
	public void NewGamePlaysTheOpeningALineATap()
	{
		Tap("ButtonStart");
		Assert.Equal("Game", Screen);
		Assert.True(Shows("Layout_Room1"));
		var lines = new List<string>();
		while (Shows("EventModeTapArea"))
		{
			lines.Add(GameScript.textAreaBig.text);
			Assert.True(Shows("BigCharacter"));
			// lines.Count has already grown, so the first line expects Sound/Voice/1 on channel 0,
			// the second Sound/Voice/2, and so on.
			Assert.Equal("Sound/Voice/" + lines.Count, Sound.playing[0]);
			Tap("EventModeTapArea");
		}
		// Six different texts; a line shown twice would lower the count.
		Assert.Equal(6, lines.Distinct().Count());
		Assert.Equal(1, PlayerPrefs.GetInt("flag_GameStarted"));
	}

	[Fact]
	public void NewGameOverASaveAsksFirst()
	{
		// SetInt writes the file at once, so the game reads these as an existing save.
		PlayerPrefs.SetInt("flag_GameStarted", 1);
		PlayerPrefs.SetInt("flag_paper1Get", 1);
		Tap("ButtonStart");
		Assert.True(Shows("Layout_Title_Dialog"));
		Tap("ButtonCancel");
		Assert.False(Shows("Layout_Title_Dialog"));
		Assert.Equal("Title", Screen);
		Tap("ButtonStart", "Layout_Title_Dialog/ButtonOk");
		Assert.Equal("Game", Screen);
		// Confirming the dialog wipes the saved paper flag back to 0, and the paper appears again.
		Assert.Equal(0, PlayerPrefs.GetInt("flag_paper1Get"));
		Assert.True(Shows("Layout_Room1/Paper"));
	}

	[Fact]
	public void ContinueRestoresTheSaveAfterARestart()
	{
		Tap("ButtonStart");
		EndDialogue();
		Tap("ToDetail1", "Item5");
		EndDialogue();
		Globals.nowRoom = 1;
		Player.Start();
		// The bag reads empty right after the restart, so the item checked after Continue must
		// come from the save.
		Assert.Equal(0, Globals.GetItemBag(1));
		Tap("ButtonContinue");
		Assert.True(Globals.GetFlags("R1_item5Get"));
		Assert.Equal("game_item5", Sprite("ItemImage1"));
		// Continuing must not replay the opening dialogue.
		Assert.False(Shows("EventModeTapArea"));
	}

	[Fact]
	public void SoundSwitchIsKeptAndSilencesTheGame()
	{
		// SoundEnableToggle flips LS_SoundOn in PlayerPrefs and clears every channel when sound
		// goes off.
		Tap("SoundSwitch");
		Assert.Equal("sound_off", Sprite("SoundSwitch"));
		Player.Start();
		Assert.Equal("sound_off", Sprite("SoundSwitch"));
		Tap("ButtonStart");
		// PlaySE does nothing while sound is off, so not one channel holds a clip.
		Assert.Empty(Sound.playing);
		Player.Back();
		// The second switch tap turns sound back on before the new game starts.
		Tap("SoundSwitch", "ButtonStart", "Layout_Title_Dialog/ButtonOk");
		Assert.Equal("Sound/Voice/1", Sound.playing[0]);
	}

	[Fact]
	public void LinksOpenTheirAddresses()
	{
		// Output collects what the action prints; Application.OpenURL prints "open" and the
		// address.
		var title = Output(() => Tap("ButtonOtherGame", "ButtonProfile"));
		Assert.Contains("open http://games.example/category.html?category=escape\n", title);
		Assert.Contains("open http://games.example/character_detail.html?chara=yuzuki\n", title);
		Continue(new[] { "paper1Get" });
		Assert.Contains("open http://games.example/category.html?category=escape\n", Output(() => Tap("Help", "OtherGame")));
		Tap("BackArrow", "ClickBoard", "Button3");
		Assert.Contains("open market://details?id=com.MIVATRA.escapeFromClassroomAfterSchool\n", Output(() => Tap("ButtonReview")));
	}

	[Fact]
	public void BackKeyStepsBackOnEachScreen()
	{
		Continue(new[] { "paper1Get" });
		Tap("ClickBoard");
		Player.Back();
		Assert.Equal("Game", Screen);
		Player.Back();
		Assert.Equal("Title", Screen);
		// quit turns true only when Application.Quit raises quitting.
		Assert.False(Player.quit);
		ReachClearScreen();
		Player.Back();
		Assert.Equal("Title", Screen);
		Player.Back();
		// On the Title screen a second back press leads to Application.Quit, which ends the
		// player's loop.
		Assert.True(Player.quit);
	}

	[Fact]
	public void ArrowsWrapAndCloseUpsReturn()
	{
		Continue(new string[0]);
		Tap("RoomChangeArrowLeft");
		// Going left from room 1 wraps round to room 4.
		Assert.True(Shows("Layout_Room4"));
		Assert.False(Shows("Layout_Room1"));
		Tap("RoomChangeArrowRight");
		Assert.True(Shows("Layout_Room1"));
		Tap("ToDetail2");
		Assert.True(Shows("Layout_Room1_Detail2"));
		Assert.True(Shows("BackToRoomArrow"));
		// In a close-up the room arrows are hidden and only the way back is offered.
		Assert.False(Shows("RoomChangeArrowLeft"));
		Tap("BackToRoomArrow");
		Assert.False(Shows("Layout_Room1_Detail2"));
		Assert.False(Shows("BackToRoomArrow"));
		Assert.True(Shows("RoomChangeArrowRight"));
	}

	[Fact]
	public void DialogueShowsFacesAndAnimatesTheBigCharacter()
	{
		Tap("ButtonStart");
		bool blinked = false, lipsMoved = false;
		// 40 frames of 0.1 seconds each make four seconds of game time. Each frame is sampled
		// because the closed eye or lip may show for only a few frames.
		for (var frame = 0; frame < 40; frame++)
		{
			Player.Frame();
			blinked |= Sprite("BigCharacter/eye") == "komari_eye_close";
			lipsMoved |= Sprite("BigCharacter/lip") == "komari_lip_close";
		}
		Assert.True(blinked);
		Assert.True(lipsMoved);
		EndDialogue();
		Assert.False(Shows("BigCharacter"));
		// Channel 0 holds the voice and must be empty once the dialogue ends.
		Assert.False(Sound.IsPlayingSE(0));
		Tap("Layout_Room1/Paper");
		Assert.True(Shows("MiniCharacter"));
		Assert.Equal("mini_face_nigawarai", Sprite("MiniFace"));
		Assert.Equal("Sound/Voice/7", Sound.playing[0]);
		Assert.True(Shows("Layout_Room1/Paper_Big"));
		Tap("EventModeTapArea", "EventModeTapArea");
		Assert.False(Shows("Layout_Room1/Paper_Big"));
		Assert.Equal("room1_chalk_1", Sprite("Chalk"));
		Assert.True(Shows("EventModeTapArea"));
	}

	[Fact]
	public void PickedItemsFillTheBagAndLightTheLamp()
	{
		Continue(new string[0]);
		Tap("ToDetail1", "Item5");
		Assert.True(Shows("Layout_ItemGet"));
		Assert.Equal("item_get_5", Sprite("Layout_ItemGet/item"));
		Assert.Equal("game_item5", Sprite("ItemImage1"));
		EndDialogue();
		Assert.False(Shows("Layout_ItemGet"));
		Assert.False(Shows("Item5"));
		Tap("BackToRoomArrow", "RoomChangeArrowLeft", "Lamp", "Lamp");
		EndDialogue();
		// The lamp stays unlit until an item is selected from the bag.
		Assert.False(Globals.GetFlags("R4_LampFired"));
		Tap("ItemArea1");
		Assert.Equal("game_item_base_selected", Sprite("ItemArea1"));
		Tap("Lamp");
		Assert.True(Globals.GetFlags("R4_LampFired"));
		Assert.True(Shows("Layout_Room4_Detail1/Lamp_Fired"));
		// Using the item empties bag slot 1 and clears the selection.
		Assert.Equal(0, Globals.GetItemBag(1));
		Assert.Equal(0, Globals.selectedItem);
	}

	[Fact]
	public void TheBoardOpensThePuzzlesInOrder()
	{
		for (var next = 1; next <= 5; next++)
		{
			var papers = Enumerable.Range(1, next).Select(n => "paper" + n + "Get");
			// Worked case: next = 3 gives papers 1 to 3 and puzzles 1 and 2 solved. The chalk then
			// shows room1_chalk_3, BoxLight1 and 2 are on, 3 and 4 are off, and the board opens
			// Question3.
			Continue(papers.Concat(Enumerable.Range(1, next - 1).Select(n => "question" + n + "Clear")).ToArray());
			Assert.Equal("room1_chalk_" + next, Sprite("Chalk"));
			for (var light = 1; light <= 4; light++) Assert.Equal(light < next, Shows("BoxLight" + light));
			Tap("ClickBoard");
			Assert.Equal("Question" + next, Screen);
		}
		// Puzzle 1 is solved but paper 2 has not been found, so the chalk shows 0 and the board
		// stays on Game.
		Continue(new[] { "paper1Get", "question1Clear" });
		Assert.Equal("room1_chalk_0", Sprite("Chalk"));
		Tap("ClickBoard");
		Assert.Equal("Game", Screen);
	}

	[Fact]
	public void Question1ClearsOnButton3Only()
	{
		Continue(new[] { "paper1Get" });
		Tap("ClickBoard", "Button1");
		// Every question layout has a Result_Failed, so the layout prefix picks this one.
		Assert.True(Shows("Layout_Question1/Result_Failed"));
		Tap("ButtonRetry");
		Assert.False(Shows("Layout_Question1/Result_Failed"));
		Tap("Button2", "ButtonBack");
		Assert.Equal("Game", Screen);
		Assert.False(Globals.GetFlags("question1Clear"));
		Tap("ClickBoard");
		Assert.False(Shows("Layout_Question1/Result_Failed"));
		Tap("Button3");
		Assert.True(Shows("Layout_Question1/Result_Clear"));
		Assert.Equal(1, PlayerPrefs.GetInt("flag_question1Clear"));
		Tap("ButtonOk");
		Assert.True(Shows("BoxLight1"));
	}

	[Fact]
	public void Question2SelectsOnePanelAndClearsOnPanel2()
	{
		Continue(new[] { "paper1Get", "paper2Get", "question1Clear" });
		Tap("ClickBoard", "Panel1");
		Assert.Equal("question2_panel1_h", Sprite("Panel1"));
		Tap("Panel1", "ButtonOk");
		Assert.Equal("question2_panel1", Sprite("Panel1"));
		Assert.True(Shows("Layout_Question2/Result_Failed"));
		Tap("ButtonRetry", "Panel3", "Panel2");
		Assert.Equal("question2_panel3", Sprite("Panel3"));
		Assert.Equal("question2_panel2_h", Sprite("Panel2"));
		// Qualified because ButtonOk names other objects too, and Player.Tap would pick the last
		// visible tappable one in the hierarchy.
		Tap("Layout_Question2/ButtonOk");
		Assert.True(Shows("Layout_Question2/Result_Clear"));
		Assert.True(Globals.GetFlags("question2Clear"));
	}

	[Fact]
	public void Question3ClearsOnButton2()
	{
		Continue(FirstThreePuzzles);
		Tap("ClickBoard", "Button1");
		Assert.True(Shows("Layout_Question3/Result_Failed"));
		// A wrong answer in Question3 plays the boo sound on channel 1.
		Assert.Equal("Sound/boo", Sound.playing[1]);
		Tap("ButtonRetry");
		Assert.False(Shows("Layout_Question3/Result_Failed"));
		Tap("Button2");
		Assert.True(Shows("Layout_Question3/Result_Clear"));
		Assert.Equal(1, PlayerPrefs.GetInt("flag_question3Clear"));
		Tap("ButtonOk");
		Assert.True(Shows("BoxLight3"));
	}

	[Fact]
	public void Question4ClearsOnButton1AndOpensTheDoor()
	{
		// Adding paper 4 and puzzle 3 moves the board on to Question4, which is Question3 with
		// number 4 and right button 1.
		Continue(FirstThreePuzzles.Concat(new[] { "paper4Get", "question3Clear" }).ToArray());
		Tap("RoomChangeArrowRight", "DoorClose");
		EndDialogue();
		// The door stays shut until question 4 is solved.
		Assert.False(Globals.GetFlags("R2_doorOpen"));
		Tap("RoomChangeArrowLeft", "ClickBoard", "Button1");
		Assert.True(Shows("Layout_Question4/Result_Clear"));
		Assert.Equal(1, PlayerPrefs.GetInt("flag_question4Clear"));
		Tap("ButtonOk", "RoomChangeArrowRight", "DoorClose");
		Assert.True(Globals.GetFlags("R2_doorOpen"));
		Assert.True(Shows("Layout_Room2/Eraser"));
	}

	[Fact]
	public void Question5ClearsWithTheSeventeenCrossings()
	{
		Continue(FirstFourCleared);
		Tap("ClickBoard");
		foreach (var crossing in new[] {
			"Left Koucho Dog", "Right Koucho", "Left Koucho KidsA1", "Right Koucho Dog", "Left TeacherA KidsA2", "Right TeacherA",
			"Left TeacherA TeacherB", "Right TeacherB", "Left Koucho Dog", "Right TeacherA", "Left TeacherA TeacherB", "Right TeacherB",
			"Left TeacherB KidsB1", "Right Koucho Dog", "Left Koucho KidsB2", "Right Koucho", "Left Koucho Dog" })
		{
			var words = crossing.Split(' ');
			// Each crossing names a side and then its passengers, and each passenger is tapped as
			// side plus name, such as LeftKoucho.
			foreach (var person in words.Skip(1)) Tap(words[0] + person);
			Tap("ButtonMove", "OnIkada1");
			// A three-word crossing carries two passengers, so the second raft slot is tapped too.
			if (words.Length == 3) Tap("OnIkada2");
			// The crossing is passed as the message, so a failure names the step that failed.
			Assert.False(Shows("Layout_Question5/Result_Failed"), crossing);
		}
		Assert.True(Shows("Layout_Question5/Result_Clear"));
		Assert.Equal(1, PlayerPrefs.GetInt("flag_question5Clear"));
	}

	[Fact]
	public void Question6ClearsOnKey3AfterTwoWeighings()
	{
		EnterQuestion6();
		DragKey(3, LeftPan);
		DragKey(1, RightPan);
		Tap("ButtonWeigh");
		Assert.Equal("question6_tenbin_left", Sprite("Tenbin"));
		Tap("ButtonOk", "ButtonWeigh", "ButtonOk");
		Assert.Equal("question6_use_count_2", Sprite("chanceCount"));
		PickKey(3);
		Assert.Equal("question6_key3_h", Sprite("Key3"));
		Tap("ButtonJudgment");
		Assert.True(Shows("Layout_Question6/Result_Clear"));
		Assert.True(Globals.GetFlags("question6Clear"));
		Assert.Equal(2, Globals.GetItemBag(1));
		// Slots 1 to 6 are checked, so item 1 must not be in any of them.
		Assert.DoesNotContain(1, Enumerable.Range(1, 6).Select(Globals.GetItemBag));
	}

	[Fact]
	public void HintsOpenForPapersAndPuzzles()
	{
		Continue(FirstThreePuzzles.Concat(new[] { "paper4Get" }).ToArray());
		Tap("Help");
		Assert.False(Shows("Layout_Hint_Paper/Button5"));
		Assert.True(Shows("Button5_hatena"));
		Tap("Layout_Hint_Paper/Button2");
		// The web view ad's url carries the chosen hint number, and Show prints it after the
		// coordinates.
		Assert.Contains("ad HintPaper at 0,100 http://games.example/applicationWebView/escapeFromClassroomAfterSchool/hint_paper.html?hint_number=2&app_id=YOUR_APP_ID\n", Player.Show());
		// While a paper hint is open, no visible tappable Button3 is found. Player.Tap prints
		// "nothing to tap", still runs a frame and returns false.
		Assert.False(Player.Tap("Layout_Hint_Paper/Button3"));
		Tap("Layout_Hint_Paper/BackArrow");
		// The back arrow hides the HintPaper ad, so Show leaves it out.
		Assert.False(AdManager.GetInstance().Get("HintPaper").visible);
		Tap("Help", "Layout_Hint_Paper/Button3");
		Assert.Contains("hint_paper.html?hint_number=3&", Player.Show());
		Tap("BottomBack", "ClickBoard", "Hint");
		Assert.Contains("hint_question.html?hint_number=3&", Player.Show());
		// Giving up runs the action that Question3.OnChangeScenery set. It closes the hint, shows
		// the GiveUp panel and sets the clear flag.
		Tap("BottomGiveup");
		Assert.False(Shows("Layout_Hint_Question"));
		Assert.True(Shows("Layout_Question3/GiveUp"));
		Assert.True(Globals.GetFlags("question3Clear"));
		Tap("GiveUp/ButtonOk", "ClickBoard", "Hint");
		Assert.Equal("Question4", Screen);
		// Question4's hint has no give-up button.
		Assert.False(Shows("BottomGiveup"));
		Tap("Layout_Hint_Question/BackArrow", "Button1", "ButtonOk", "Help");
		// Once question 4 is solved, the fifth paper's real button takes the place of its
		// placeholder.
		Assert.True(Shows("Layout_Hint_Paper/Button5"));
	}

	[Fact]
	public void TheOpenDoorPlaysTheEndingThenTheClearScreen()
	{
		Assert.Equal(14, ReachClearScreen());
		Assert.Equal("Clear", Screen);
		var screen = Player.Show();
		Assert.Contains("ad GameClear at 0,159 http://moe.studio.example/applicationWebView/escapeFromClassroomAfterSchool/clear.html\n", screen);
		// The clear screen shows the icon ad below the web view.
		Assert.Contains("ad IMobileIconAd at 0,-336\n", screen);
		Assert.Contains("open market://details?id=com.MIVATRA.escapeFromClassroomAfterSchool\n", Output(() => Tap("ButtonReview")));
		Assert.Contains("open http://moe.studio.example/character_detail.html?chara=yuzuki\n", Output(() => Tap("ButtonProfile")));
		Tap("ButtonTop");
		Assert.Equal("Title", Screen);
	}

	[Fact]
	public void EverySavedWriteIsKeptAndANewGameClearsIt()
	{
		Tap("ButtonStart");
		EndDialogue();
		Tap("Layout_Room1/Paper");
		EndDialogue();
		Tap("ToDetail2", "Item1");
		// SetInt saves the file on every call, so each pickup is already kept without any further
		// step.
		Assert.Equal(1, PlayerPrefs.GetInt("flag_paper1Get"));
		Assert.Equal(1, PlayerPrefs.GetInt("flag_R1_item1Get"));
		Assert.Equal(1, PlayerPrefs.GetInt("ItemBag_1"));
		Player.Back();
		Tap("ButtonStart", "Layout_Title_Dialog/ButtonOk");
		Assert.Equal(0, PlayerPrefs.GetInt("flag_paper1Get"));
		Assert.Equal(0, PlayerPrefs.GetInt("ItemBag_1"));
		// The new game wipes the flag both in PlayerPrefs and in the game's Globals.
		Assert.False(Globals.GetFlags("R1_item1Get"));
	}
}
