/*
 * Runs the game-clear screen. Initialize wires the top, review and profile buttons.
 * OnChangeScenery runs on each entry: it sets the back key to return to Title, rearranges the ads
 * and shows the clear web view. The web view ad is added to the shared AdManager only on the first
 * entry, tracked by a static flag, and later entries show the one already registered.
 * SetAdPosition is static, so it can be called without an instance.
 */
using com.dornetro.unityLibraries.LS;

public class ClearScript : SceneryBase ,ISceneryBase {
	public ClearScript (string layoutName) :base (layoutName){
	}
	
	/// <summary>
	/// Static, so it outlives any one instance of this scenery; once true, the GameClear ad is
	/// shown again rather than added a second time.
	/// </summary>
	private static bool webviewInited = false;
	
	public void Initialize(){
		
		ClickEvent.SetOnClickEvent(Find("ButtonTop"), delegate() {
			Control.changeSencery("Title");
		});

		ClickEvent.SetOnClickEvent(Find("ButtonReview"), delegate() {
			// Opens the store page built from the package id held in Globals.
			UnityEngine.Application.OpenURL("market://details?id=" + com.dornetro.unityLibraries.LS.Globals.androidPackage);
		});
		ClickEvent.SetOnClickEvent(Find("ButtonProfile"), delegate() {
			UnityEngine.Application.OpenURL("http://moe.studio.example/character_detail.html?chara=yuzuki");
		});

	}

	public void OnChangeScenery() {
		Control.SetBackKeyEvent(delegate() {
			Control.changeSencery("Title");
		});

		// Runs before the web view is added or shown, because SetAdPosition hides GameClear and
		// would otherwise undo the Show below.
		SetAdPosition();

		AdManager adManager = AdManager.GetInstance();
		if (!webviewInited) {
			webviewInited = true;

			adManager.Add(
				new DornetroWebViewAd.ParamSet(){
					key = "GameClear",
					url = "http://moe.studio.example/applicationWebView/escapeFromClassroomAfterSchool/clear.html",
					y = 159, width = 720, height = 802,
				}
			);
		}else{
			adManager.Get ("GameClear").Show ();
		}
	}

	public void Loop(){
	}

	public static void SetAdPosition(){
		AdManager adManager = AdManager.GetInstance();
		// These three keys are fetched with Get without null checks, while the hint and clear ads
		// below go through GetIfExist and are skipped when absent.
		adManager.Get("DornetroAd").Hide();
		adManager.Get("IMobileBannerAd").Hide();
		adManager.Get("IMobileIconAd2").Hide();

		AdBase hintQuestion = adManager.GetIfExist("HintQuestion");
		if(hintQuestion != null)hintQuestion.Hide();

		AdBase hintPaper = adManager.GetIfExist("HintPaper");
		if(hintPaper != null)hintPaper.Hide();

		AdBase gameClear = adManager.GetIfExist("GameClear");
		if(gameClear != null)gameClear.Hide();

		adManager.Get("IMobileIconAd").Show();
		adManager.Get("IMobileIconAd").Move(0, -336);
	}
}
