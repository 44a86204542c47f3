/*
 * Holds the handlers for event-script steps. Each handler receives a step's words and reads its
 * arguments from index 1 on. text and textbig write a line to the small or big text area, pause
 * the event when the line ends in @, and pick a face from the third word. flag sets a saved flag,
 * voice plays a clip, and CallChangeImagesByFlag redraws whichever room Globals.nowRoom names.
 */
using com.dornetro.unityLibraries.LS;
using UnityEngine;

/// <summary>
/// スクリプトイベント
/// </summary>
public class ScriptEvent
{
    public static void text (string[] words){
		// The single-space default keeps the last-character check below valid when the step
		// carries no text.
		string _textStr = " ";
		if(words.Length >= 2) {
			_textStr = words[1];
		}

		// 名前末尾 @ があったらイベント一時停止
		if(_textStr.Substring(_textStr.Length - 1, 1) == "@") {
			GameScript.eventPause = true;
			_textStr = _textStr.Substring(0, _textStr.Length - 1);
		}

		// テキスト追加
		GameScript.textArea.text = _textStr;

		// ミニキャラ表示
		if(words.Length >= 3) {
			// A third word picks the sprite mini_face_<word>; without one, the mini character is
			// moved out.
			GameScript.GO["MiniCharacter"].transform.Find("MiniFace").GetComponent<UISprite>().spriteName = "mini_face_" + words[2];
			GameScript.ObjectMoveIn(GameScript.GO["MiniCharacter"]);
		} else {
			GameScript.ObjectMoveOut(GameScript.GO["MiniCharacter"]);
		}
	}

	public static void textbig (string[] words){
		// Clears the small text area and hides the mini character, so only the big view is
		// showing.
		GameScript.textArea.text = string.Empty;
		GameScript.ObjectMoveOut(GameScript.GO["MiniCharacter"]);

		string _textStr = " ";
		if(words.Length >= 2) {
			_textStr = words[1];
		}
		
		// 名前末尾 @ があったらイベント一時停止
		if(_textStr.Substring(_textStr.Length - 1, 1) == "@") {
			GameScript.eventPause = true;
			_textStr = _textStr.Substring(0, _textStr.Length - 1);
		}
		
		// テキスト追加
		GameScript.textAreaBig.text = _textStr;
		
		if(words.Length >= 3) {
			FaceAnimation.change_face(words[2]);
			GameScript.ObjectMoveIn(GameScript.GO["BigCharacter"]);
		} else {
			GameScript.ObjectMoveOut(GameScript.GO["BigCharacter"]);
		}
	}

	public static void flag(string[] words){

		// Expects words[1] to be a flag name and words[2] to be true or false; any other value
		// only logs an error and leaves the flag unchanged.
		if(words[2] == "true") {
			Globals.SetFlags(words[1], true, true);
		} else if(words[2] == "false") {
			Globals.SetFlags(words[1], false, true);
		} else {
			Debug.LogError("ScriptEvent : syntax error itemget true or false");
		}
	}
	
	
	public static void CallChangeImagesByFlag(){
		// Only rooms 1 to 4 are dispatched; any other room number logs an error and redraws
		// nothing.
		if(Globals.nowRoom == 1) {
			Room1.ChangeImagesByFlag();
		} else if (Globals.nowRoom == 2) {
			Room2.ChangeImagesByFlag();
		} else if (Globals.nowRoom == 3) {
			Room3.ChangeImagesByFlag();
		} else if (Globals.nowRoom == 4) {
			Room4.ChangeImagesByFlag();
		} else {
			Debug.LogError("ScriptEvent : CallChangeImagesByFlag() script not found");
		}
	}
	
	
	public static void voice(string[] words){
		// words[1] names a clip under Sound/Voice; for example, "voice 11" plays Sound/Voice/11.
		Sound.PlaySE("Sound/Voice/" + words[1], 0);
	}
}
