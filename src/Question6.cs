/*
 * Runs a balance-scale puzzle in which the player drags eight keys onto two pans, weighs them
 * twice and then picks one key. ResetQuestion builds the KeyStatus list and wires the puzzle
 * buttons. Loop is polled to drag keys or, after two weighings, to select one. CheckWeight,
 * PressOK and Judgment move the puzzle from one state to the next. These methods share
 * chanceCount, isKeyMovable and selectedKeyIndex, which decide what mode Loop runs in. Initialize
 * wires the fixed buttons once, while OnChangeScenery resets the puzzle on every entry.
 */
using UnityEngine;
using System.Collections.Generic;

using com.dornetro.unityLibraries.LS;

public class Question6 : SceneryBase, ISceneryBase
{
    private int chanceCount;


    /// <summary>
    /// State of one draggable key: which pan it sits on and where it goes back to. originalRect
    /// holds the key's layout centre in x and y plus its sprite size, not a corner as rect below
    /// does.
    /// </summary>
    public class KeyStatus
    {
        public int index;
        public string name;
        public bool isLeftOn;
        public bool isRightOn;
        public bool isDefaultPosition = true;
        public Rect originalRect;
        public GameObject gameObject;

        /// <summary>
        /// Hit box built around the current centre from the sprite size. A 60 by 40 sprite at (100,
        /// 50) spans x 70 to 130 and y 30 to 70.
        /// </summary>
        public Rect rect
        {
            get
            {
                var w = gameObject.GetComponent<UISprite>().width;
                var h = gameObject.GetComponent<UISprite>().height;
                return new Rect(
                    gameObject.transform.localPosition.x - w/2f,
                    gameObject.transform.localPosition.y - h/2f,
                    w,
                    h
                );
            }
        }

        /// <summary>
        /// Sends the key back to its stored centre, with z set to 0. It clears both pan flags, so
        /// CheckWeight and UpdateTenbinKeyPos no longer count the key.
        /// </summary>
        public void SetOriginalPos()
        {
            gameObject.transform.localPosition = new Vector3(
                originalRect.x,
                originalRect.y
            );
            isLeftOn = false;
            isRightOn = false;
            isDefaultPosition = true;
        }

        public void SetPos(Vector3 v){
            gameObject.transform.localPosition = v;
        }
    }
    /// <summary>
    /// ResetQuestion rebuilds this list in index order, Key1 to Key8. That order also sets the
    /// stacking order on each pan.
    /// </summary>
    private List<KeyStatus> keys;
    /// <summary>
    /// Set on mouse-down over a key and read only while isDragging is true.
    /// </summary>
    KeyStatus draggedKey = null;

    private bool isDragging = false;


    /// <summary>
    /// Drop zones in the same local space as the key positions. The left pan spans x -316 to -66,
    /// the right pan x 68 to 318, and both span y 112 to 342.
    /// </summary>
    Rect leftArea = new Rect(-316, 112, 250, 230);
    Rect rightArea = new Rect(68, 112, 250, 230);
    /// <summary>
    /// False from a weighing until PressOK, so Loop ignores all input while a result is on screen.
    /// </summary>
    private bool isKeyMovable = true;

    /// <summary>
    /// Index of the key picked in the final step, or -1 for none. Judgment does nothing while it is
    /// -1.
    /// </summary>
    private int selectedKeyIndex = -1;

    public Question6(string layoutName) : base(layoutName) {}

    /// <summary>
    /// Wires the buttons whose handlers never change. Buttons that act on the puzzle state are
    /// wired in ResetQuestion instead.
    /// </summary>
    public void Initialize(){
        ClickEvent.SetOnClickEvent(Find("BackArrow"), () => {
            Control.changeScenery("Game");
        });
        ClickEvent.SetOnClickEvent(Find("Hint"), () => {
            Hint.DisplayQuestionHint(6);
        });

        ClickEvent.SetOnClickEvent(Find("Result_Clear/ButtonOk"), () => {
            Control.changeScenery("Game");
        });
        ClickEvent.SetOnClickEvent(Find("Result_Clear/ButtonReview"), () => {
            MainScript.OpenReview();
        });

        ClickEvent.SetOnClickEvent(Find("Result_Failed/ButtonRetry"), () => {
            ResetQuestion();
        });
        ClickEvent.SetOnClickEvent(Find("Result_Failed/ButtonBack"), () => {
            Control.changeScenery("Game");
        });

        ClickEvent.SetOnClickEvent(Find("GiveUp/ButtonOk"), () => {
            Control.changeScenery("Game");
        });
        ClickEvent.SetOnClickEvent(Find("GiveUp/ButtonReview"), () => {
            MainScript.OpenReview();
        });
    }

    /// <summary>
    /// Runs on each entry to this screen, so every visit starts with a fresh puzzle.
    /// </summary>
    public void OnChangeScenery(){
        Control.SetBackKeyEvent(() => Control.ChangeSceneryStepBack());

        ResetQuestion();
        Sound.PlaySE("Sound/question_start");
    }

    /// <summary>
    /// Hides every result panel and the banner ad, then puts all counters, flags and keys back to
    /// their start state.
    /// </summary>
    private void ResetQuestion(){
        Find("Result_Failed").SetActive(false);
        Find("Result_Clear").SetActive(false);
        Find("GiveUp").SetActive(false);

        AdManager.GetInstance().Get("IMobileBannerAd").Hide();

        // Giving up gives the same item swap and clear flag as solving, but shows the GiveUp panel
        // instead of Result_Clear.
        Hint.giveUpAction = () => {
            GameScript.LostItem(1);
            GameScript.GetItem(2);
            Globals.SetFlags("question6Clear", true, true);

            dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "giveup", "5tennbin");

            Find("GiveUp").SetActive(true);
            Sound.PlaySE("Sound/boo");
        };

        chanceCount = 0;

        draggedKey = null;
        isDragging = false;
        isKeyMovable = true;
        selectedKeyIndex = -1;
        // The list is rebuilt on every reset, so the keys of the last visit go back to their homes
        // first and the start positions read below are the layout positions.
        if (keys != null) keys.ForEach(key => key.SetOriginalPos());
        keys = new List<KeyStatus>();

        // Keys are looked up by the names Key1 to Key8, so the layout must hold all eight.
        for (var i = 1; i <= 8; i++){
            var k = new KeyStatus();
            k.index = i;
            k.name = "Key" + i;
            k.gameObject = Find(k.name);

            // This must run while the keys are in their layout positions, which the reset above
            // makes sure of even when a key was left on a pan.
            var x = k.gameObject.transform.localPosition.x;
            var y = k.gameObject.transform.localPosition.y;
            var w = k.gameObject.GetComponent<UISprite>().width;
            var h = k.gameObject.GetComponent<UISprite>().height;
            k.originalRect = new Rect(x, y, w, h);

            keys.Add(k);
        }

        // Puts back the plain sprites, since the selection step may have left one key highlighted.
        foreach (var key in keys){
            key.gameObject.GetComponent<UISprite>().spriteName = "question6_key" + key.index;
        }

        ClickEvent.SetOnClickEvent(Find("ButtonJudgment"), () => {
           Judgment();
        });
        ClickEvent.SetOnClickEvent(Find("ButtonWeigh"), () => {
            CheckWeight();
        });
        ClickEvent.SetOnClickEvent(Find("ButtonOk"), () => {
            PressOK();
        });

        // Hides all three action buttons and then shows only Weigh, so just one action button is
        // visible at a time.
        Hide("ButtonJudgment", "ButtonWeigh", "ButtonOk");
        Show("ButtonWeigh");
        Find("Tenbin").GetComponent<UISprite>().spriteName = "question6_tenbin_center";
        Find("chanceCount").GetComponent<UISprite>().spriteName = "question6_use_count_" + chanceCount;
    }

    /// <summary>
    /// Polled each frame. While fewer than two weighings are used, it drags keys. At two, it only
    /// lets the player select a key.
    /// </summary>
    public void Loop () {
        if (!isKeyMovable) return;

        if (chanceCount != 2) {
            if (UnityEngine.Input.GetMouseButtonDown(0)) {
                var mousePos = com.dornetro.unityLibraries.LS.Input.GetMousePosition();
                // When keys overlap, the last key in the list that lies under the pointer is the
                // one dragged.
                foreach (var key in keys) {
                    if (key.rect.Contains(mousePos)) {
                        isDragging = true;
                        draggedKey = key;
                    }
                }
            }

            // The dragged key follows the pointer every frame, with its centre placed at the
            // pointer position.
            if (isDragging) {
                var mousePos = com.dornetro.unityLibraries.LS.Input.GetMousePosition();
                draggedKey.SetPos(mousePos);
            }

            if (UnityEngine.Input.GetMouseButtonUp(0)) {
                if (isDragging) {
                    var mousePos = com.dornetro.unityLibraries.LS.Input.GetMousePosition();
                    isDragging = false;
                    draggedKey.isLeftOn = false;
                    draggedKey.isRightOn = false;

                    draggedKey.isDefaultPosition = true;

                    // Dropping on a pan re-lays every key on both pans, so each stack is ordered
                    // by key index, not by drop time.
                    if (leftArea.Contains(mousePos)) {
                        draggedKey.isLeftOn = true;
                        UpdateTenbinKeyPos();
                    }
                    else if (rightArea.Contains(mousePos)) {
                        draggedKey.isRightOn = true;
                        UpdateTenbinKeyPos();
                    }
                    else {
                        // A key dropped outside both pans snaps back to its layout position.
                        draggedKey.isDefaultPosition = true;
                        draggedKey.SetOriginalPos();
                        return;
                    }
                }
            }
        }
        else {
            if (UnityEngine.Input.GetMouseButtonDown(0)) {
                var mousePos = com.dornetro.unityLibraries.LS.Input.GetMousePosition();
                // Highlights the key under the pointer and resets all the others. A click that
                // hits no key clears every highlight but leaves selectedKeyIndex unchanged.
                foreach (var key in keys) {
                    if (key.rect.Contains(mousePos)) {
                        selectedKeyIndex = key.index;
                        key.gameObject.GetComponent<UISprite>().spriteName = "question6_key" + key.index + "_h";
                    }
                    else {
                        key.gameObject.GetComponent<UISprite>().spriteName = "question6_key" + key.index;
                    }
                }
            }
        }
	}

    /// <summary>
    /// Formats a vector as truncated integers, so (12.7, -3.2) gives "12/-3".
    /// </summary>
    private string dump(Vector3 vector3) {
        return string.Format("{0}/{1}", (int)vector3.x, (int)vector3.y);
    }
    
    /// <summary>
    /// Uses the same format for a rectangle, so x 10.5, y 20, width 60, height 40 gives
    /// "[10/20]-[60/40]".
    /// </summary>
    private string dump(Rect rect) {
        return string.Format("[{0}/{1}]-[{2}/{3}]", (int)rect.x, (int)rect.y, (int)rect.width, (int)rect.height);
    }

    /// <summary>
    /// Lays out the keys on each pan in a row at y 288. The left row starts at x -277 and the right
    /// row at x 120.
    /// </summary>
    void UpdateTenbinKeyPos(){
        int xl, xr;
        // The horizontal step between keys stacked on one pan. For example, three left keys land
        // at x = -277, -247 and -217.
        int xOffset = 30;

        xl = -277;
        xr = 120;

        foreach (var key in keys){
            if (key.isLeftOn){
                key.SetPos(new Vector3 (xl, 288, 0));
                xl += xOffset;
            }

            if (key.isRightOn){
                key.SetPos(new Vector3(xr, 288, 0));
                xr += xOffset;
            }
        }
    }
    /// <summary>
    /// Decides the tilt by key count first, then by where Key3 is. Two keys left and one right
    /// tilts left. One and one with Key3 on the right tilts right. Equal counts without Key3,
    /// including two empty pans, leave the scale level. Input stays locked until PressOK.
    /// </summary>
    void CheckWeight()
    {
        isKeyMovable = false;

        int leftKeyCount = 0;
        int rightKeyCount = 0;
        bool isHeavyKeyOn = false;
        bool isHeavyKeyLeft = false;

        foreach (var key in keys){
            if (key.isLeftOn || key.isRightOn){
                if (key.name == "Key3") {
                    isHeavyKeyOn = true;
                    isHeavyKeyLeft = key.isLeftOn;
                }
                if (key.isLeftOn) leftKeyCount++;
                if (key.isRightOn) rightKeyCount++;
            }
        }

        if (leftKeyCount != rightKeyCount) {
            if (leftKeyCount > rightKeyCount) TiltLeft();
            else TiltRight();
        }
        else {
            if (!isHeavyKeyOn) {
                Find("Tenbin").GetComponent<UISprite>().spriteName = "question6_tenbin_center";
            }
            else if (isHeavyKeyLeft) TiltLeft();
            else TiltRight();
        }



        Hide("ButtonJudgment", "ButtonWeigh", "ButtonOk");
        Show("ButtonOk");
    }

    void TiltLeft()
    {
        Tilt(true);
    }
    void TiltRight()
    {
        Tilt(false);
    }
    /// <summary>
    /// Swaps the scale sprite and shifts each pan's keys by 20, moving the heavy side down and the
    /// light side up. When the left is heavy, a left key at y 288 moves to 268. It shifts from the
    /// keys' current y, which is the row UpdateTenbinKeyPos laid out.
    /// </summary>
    void Tilt(bool isHeavyLeft)
    {
        Find("Tenbin").GetComponent<UISprite>().spriteName =
            (isHeavyLeft) ? "question6_tenbin_left" : "question6_tenbin_right";


        var offset = 20;

        foreach (var key in keys){
            if (key.isLeftOn){
                var op = (isHeavyLeft) ? -offset : offset;
                key.SetPos(
                    new Vector3(
                        key.gameObject.transform.localPosition.x,
                        key.gameObject.transform.localPosition.y + op,
                    0));
            }
            
            if (key.isRightOn){
                var op = (isHeavyLeft) ? offset : -offset;
                key.SetPos(
                    new Vector3(
                        key.gameObject.transform.localPosition.x,
                        key.gameObject.transform.localPosition.y + op,
                    0));
            }
        }
    }

    /// <summary>
    /// Uses up one weighing, empties both pans and levels the scale. After the second use, the
    /// Judgment button replaces Weigh and Loop switches to key selection.
    /// </summary>
    private void PressOK(){
        chanceCount++;
        foreach (var key in keys){
            key.SetOriginalPos();
        }

        Find("chanceCount").GetComponent<UISprite>().spriteName = "question6_use_count_" + chanceCount;
        Find("Tenbin").GetComponent<UISprite>().spriteName = "question6_tenbin_center";

        Hide("ButtonJudgment", "ButtonWeigh", "ButtonOk");
        if (chanceCount == 2) Show("ButtonJudgment");
        else Show("ButtonWeigh");

        isKeyMovable = true;
    }
    /// <summary>
    /// Only the key with index 3 solves the puzzle. Any other selected key fails.
    /// </summary>
    private void Judgment(){
        if (selectedKeyIndex == -1) return;

        if (selectedKeyIndex == 3) Clear();
        else Fail();
    }

    /// <summary>
    /// Takes item 1, grants item 2 and sets the clear flag before showing the result panel.
    /// </summary>
    private void Clear()
    {
        SetAdPosition();
        GameScript.LostItem(1);
        GameScript.GetItem(2);
        Globals.SetFlags("question6Clear", true, true);
        Sound.PlaySE("Sound/question_clear");
        Show("Result_Clear");
    }

    private void Fail()
    {
        SetAdPosition();
        Sound.PlaySE("Sound/boo");
        Show("Result_Failed");
    }

    /// <summary>
    /// Shows the banner ad and moves it by (0, -185). SetAdPosition below moves it by (0, -294) for
    /// the clear and failed panels.
    /// </summary>
    public static void SetGiveUpAdPosition()
    {
        var ad = AdManager.GetInstance();

        ad.Get("IMobileBannerAd").Show();
        ad.Get("IMobileBannerAd").Move(0, -185);
    }

    public static void SetAdPosition()
    {
        var ad = AdManager.GetInstance();

        ad.Get("IMobileBannerAd").Show();
        ad.Get("IMobileBannerAd").Move(0, -294);
    }
}
