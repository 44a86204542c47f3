/*
 * Drives the title screen. Initialize wires the start, continue, link, dialog and sound buttons.
 * OnChangeScenery sets the back key, places the ads and applies the sound setting each time the
 * screen is entered. Starting a new game wipes the saved data. If a game was started before, the
 * start button first asks for confirmation in the Title_Dialog sub-layout.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.LS;

public class TitleScript : SceneryBase, ISceneryBase {
    public TitleScript (String layoutName) : base (layoutName) {}
    /// <summary>
    /// Static, so the sound switch sprite stored here is shared by every instance. OnChangeScenery
    /// reads it, so Initialize must run first.
    /// </summary>
    public static Dictionary<string, UISprite> sprites = new Dictionary<string, UISprite>();

    public void Initialize() {
        sprites["SoundSwitch"] = Find("SoundSwitch").GetComponent<UISprite>();

        ClickEvent.SetOnClickEvent (Find ("ButtonStart"), () => {
          // A nonzero flag_GameStarted value in player prefs means a game already exists, so the
          // dialog asks before the save is wiped.
          if(PlayerPrefs.GetInt("flag_GameStarted", 0) != 0) {
            Control.subLayouts["Title_Dialog"].SetActive(true);
          }
          else {
            onClickStart();
          }
        }, UIButtonMessage.Trigger.OnClick);

        ClickEvent.SetOnClickEvent(selfLayout.transform.Find("ButtonContinue"), () => {
            onClickContinue();    
        });

        ClickEvent.SetOnClickEvent (Find ("ButtonOtherGame"), () => {
          Application.OpenURL("http://games.example/category.html?category=escape");
        }, UIButtonMessage.Trigger.OnClick);

        ClickEvent.SetOnClickEvent (Find ("ButtonProfile"), () => {
          Application.OpenURL ("http://games.example/character_detail.html?chara=yuzuki");
        }, UIButtonMessage.Trigger.OnClick);

        // The dialog's OK goes straight to onClickStart, which wipes the save.
        ClickEvent.SetOnClickEvent(
            Control.subLayouts["Title_Dialog"].transform.Find("ButtonOk"), onClickStart);

        ClickEvent.SetOnClickEvent(
            Control.subLayouts["Title_Dialog"].transform.Find("ButtonCancel"), () => {
                Control.subLayouts["Title_Dialog"].SetActive(false);
        });
        
        ClickEvent.SetOnClickEvent (sprites["SoundSwitch"], () => {
          Sound.SoundEnableToggle(sprites["SoundSwitch"], "sound_on", "sound_off", false);
        });
    }

    public void OnChangeScenery () {
      // On this screen the back key quits the game.
      Control.SetBackKeyEvent(() => MainScript.GameQuit());
      SetAdPosition ();
      Sound.SoundEnableToggle (sprites["SoundSwitch"], "sound_on", "sound_off", true);
  }

    public void Loop () {}

    /// <summary>
    /// Wipes the saved data before switching to the Game scenery. onClickContinue loads the save
    /// instead.
    /// </summary>
    public static void onClickStart() {
      Globals.SaveDataKill();
      Control.changeSencery("Game");
    }

    public static void onClickContinue() {
        Globals.SaveDataLoad();
        Control.changeSencery("Game");
    }

    /// <summary>
    /// Shows and places two ads, then hides the rest. Three of them are fetched with GetIfExist and
    /// hidden only when present.
    /// </summary>
    public static void SetAdPosition() {
      var ad = AdManager.GetInstance ();
      ad.Get ("IMobileBannerAd").Show ();
      ad.Get ("IMobileBannerAd").Move (0, -510);
      ad.Get("DornetroAd").Show();
      ad.Get("DornetroAd").Move(0, -372);

      ad.Get("IMobileIconAd2").Hide();

      var hintQAd = ad.GetIfExist("HintQuestion");
      if(hintQAd != null) hintQAd.Hide();
      var hintPAd = ad.GetIfExist("HintPaper");
      if(hintPAd != null) hintPAd.Hide();
      var gcAd = ad.GetIfExist("GameClear");
      if(gcAd != null) gcAd.Hide();
      ad.Get("IMobileIconAd").Hide();
    }

}
