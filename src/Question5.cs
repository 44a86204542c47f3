/*
 * Runs a river-crossing puzzle in which eight characters cross between two banks on a two-seat
 * raft. All game state lives in static fields: a position code per character (0 left bank, 1 right
 * bank, 2 and 3 raft seats), the seat names in onBoat and the raft side in boatPosition. The
 * character, seat and move handlers update that state and redraw through SetImages, which always
 * ends by calling clearJudge. clearJudge shows the clear panel, shows the failed panel, or copies
 * a passing state into the undo fields. Undo, reached from the failed panel's retry button,
 * restores that copy, so a losing move is rolled back.
 */
using com.dornetro.unityLibraries.LS;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// シーンクラス
/// </summary>
public class Question5 : SceneryBase, ISceneryBase
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="layoutName">レイアウト名</param>
    public Question5(string layoutName) : base(layoutName) { }

    /// <summary>
    /// キャラクターの位置
    /// </summary>
    public static Dictionary<string, int> position = new Dictionary<string, int>();

    /// <summary>
    /// 乗っている人
    /// </summary>
    public static string[] onBoat = new string[3];

    /// <summary>
    /// ボートの位置
    /// </summary>
    public static int boatPosition = 0;

    /// <summary>
    /// キャラクターの位置のundo
    /// </summary>
    public static Dictionary<string, int> positionUndo = new Dictionary<string, int>();

    /// <summary>
    /// 乗っている人のundo
    /// </summary>
    public static string[] onBoatUndo = new string[3];

    /// <summary>
    /// ボートの位置のundo
    /// </summary>
    public static int boatPositionUndo = 0;

    /// <summary>
    /// 初期化処理
    /// </summary>
    public void Initialize()
    {
        // 左にいるリーダー
        ClickEvent.SetOnClickEvent(Find("LeftKoucho"), () => {
            // Left-bank images call ClickLeftMember and right-bank images call ClickRightMember
            // with a character key; it must match one of the eight keys ResetGame sets, because
            // SetImages and clearJudge only read those keys.
            ClickLeftMember("Koucho");
        });

        // 左にいるDog
        ClickEvent.SetOnClickEvent(Find("LeftDog"), () => {
            ClickLeftMember("Dog");
        });

        // 左にいるTeacherA
        ClickEvent.SetOnClickEvent(Find("LeftTeacherA"), () => {
            ClickLeftMember("TeacherA");
        });

        // 左にいるTeacherB
        ClickEvent.SetOnClickEvent(Find("LeftTeacherB"), () => {
            ClickLeftMember("TeacherB");
        });

        // 左にいるKidsA1
        ClickEvent.SetOnClickEvent(Find("LeftKidsA1"), () => {
            ClickLeftMember("KidsA1");
        });

        // 左にいるKidsA2
        ClickEvent.SetOnClickEvent(Find("LeftKidsA2"), () => {
            ClickLeftMember("KidsA2");
        });

        // 左にいるKidsB1
        ClickEvent.SetOnClickEvent(Find("LeftKidsB1"), () => {
            ClickLeftMember("KidsB1");
        });

        // 左にいるKidsB2
        ClickEvent.SetOnClickEvent(Find("LeftKidsB2"), () => {
            ClickLeftMember("KidsB2");
        });

        // 右にいるリーダー
        ClickEvent.SetOnClickEvent(Find("RightKoucho"), () => {
            ClickRightMember("Koucho");
        });

        // 右にいるDog
        ClickEvent.SetOnClickEvent(Find("RightDog"), () => {
            ClickRightMember("Dog");
        });

        // 右にいるTeacherA
        ClickEvent.SetOnClickEvent(Find("RightTeacherA"), () => {
            ClickRightMember("TeacherA");
        });

        // 右にいるTeacherB
        ClickEvent.SetOnClickEvent(Find("RightTeacherB"), () => {
            ClickRightMember("TeacherB");
        });

        // 右にいるKidsA1
        ClickEvent.SetOnClickEvent(Find("RightKidsA1"), () => {
            ClickRightMember("KidsA1");
        });

        // 右にいるKidsA2
        ClickEvent.SetOnClickEvent(Find("RightKidsA2"), () => {
            ClickRightMember("KidsA2");
        });

        // 右にいるKidsB1
        ClickEvent.SetOnClickEvent(Find("RightKidsB1"), () => {
            ClickRightMember("KidsB1");
        });

        // 右にいるKidsB2
        ClickEvent.SetOnClickEvent(Find("RightKidsB2"), () => {
            ClickRightMember("KidsB2");
        });
        // Seat images pass 1 or 2, which ClickOnIkada uses directly as the index into onBoat.
        ClickEvent.SetOnClickEvent(Find("OnIkada1"), () => {
            ClickOnIkada(1);
        });
        ClickEvent.SetOnClickEvent(Find("OnIkada2"), () => {
            ClickOnIkada(2);
        });
        ClickEvent.SetOnClickEvent(Find("ButtonMove"), () => {
            ClickButtonMove();
        });
        ClickEvent.SetOnClickEvent(Find("ButtonRetry"), () => {
            // Restarts from the all-on-left state; ResetGame also makes that state the new undo
            // snapshot through clearJudge.
            ResetGame();
        });
        ClickEvent.SetOnClickEvent(Find("BackArrow"), () => {
            Control.changeScenery("Game");
        });
        ClickEvent.SetOnClickEvent(Find("Hint"), () => {
            Hint.DisplayQuestionHint(5);
        });
        ClickEvent.SetOnClickEvent(Find("Result_Clear/ButtonOk"), () => {
            Control.changeScenery("Game");
        });
        ClickEvent.SetOnClickEvent(Find("Result_Clear/ButtonReview"), () => {
            MainScript.OpenReview();
        });
        ClickEvent.SetOnClickEvent(Find("Result_Failed/ButtonRetry"), () => {
            // Undo restores a state that already passed clearJudge, so judging it again inside
            // Undo does not reopen this panel; the panel is hidden afterwards.
            Undo();
            Find("Result_Failed").SetActive(false);
        });
        ClickEvent.SetOnClickEvent(Find("GiveUp/ButtonOk"), () => {
            Control.changeScenery("Game");
        });
        ClickEvent.SetOnClickEvent(Find("GiveUp/ButtonReview"), () => {
            MainScript.OpenReview();
        });
    }

    /// <summary>
    /// シーンに切り替わった時に呼ばれる処理
    /// </summary>
    public void OnChangeScenery()
    {
        // The hardware back key steps back through scenery history, unlike the on-screen arrow,
        // which goes straight to "Game".
        Control.SetBackKeyEvent(() => {
            Control.ChangeSceneryStepBack();
        });
        // The game state is static and survives between visits, so all three result panels are
        // hidden on entry in case a previous visit left one shown.
        Find("Result_Failed").SetActive(false);
        Find("Result_Clear").SetActive(false);
        Find("GiveUp").SetActive(false);

        // Giving up sets the same "question5Clear" flag as solving, places the ads, sends an
        // analytics event, then shows the GiveUp panel with a sound.
        Hint.giveUpAction = () => {
            SetGiveUpAdPosition();
            Globals.SetFlags("question5Clear", true, true);
            dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "giveup", "6kawa");
            Find("GiveUp").SetActive(true);
            Sound.PlaySE("Sound/boo", 1);
        };

        // Overwrites whatever static state the last visit left and, through SetImages and
        // clearJudge, saves the starting layout as the first undo snapshot.
        ResetGame();
        Sound.PlaySE("Sound/question_start", 1);
    }

    /// <summary>
    /// 繰り返し呼ばれる処理
    /// </summary>
    public void Loop()
    {
        // DO NOTHING
    }

    /// ==================
    /// ここからゲーム処理
    /// ==================

    /// <summary>
    /// 初期化
    /// </summary>
    public void ResetGame()
    {
        // The position dictionary starts empty, so ResetGame must run before any other game
        // method; SetImages and clearJudge index all eight keys directly, and a missing key throws
        // KeyNotFoundException.
        position["Koucho"] = 0;
        position["Dog"] = 0;
        position["TeacherA"] = 0;
        position["TeacherB"] = 0;
        position["KidsA1"] = 0;
        position["KidsA2"] = 0;
        position["KidsB1"] = 0;
        position["KidsB2"] = 0;
        // Seats are marked empty with string.Empty, the value every seat check compares against.
        onBoat[1] = string.Empty;
        onBoat[2] = string.Empty;
        boatPosition = 0;
        SetImages();

    }

    /// <summary>
    /// 表示の初期化を行う
    /// </summary>
    public void SetImages()
    {
        // Each character has a left and a right image; a code of 2 or 3 hides both, and the
        // character appears only as a seat image.
        Find("LeftKoucho").SetActive(position["Koucho"] == 0);
        Find("RightKoucho").SetActive(position["Koucho"] == 1);
        Find("LeftDog").SetActive(position["Dog"] == 0);
        Find("RightDog").SetActive(position["Dog"] == 1);
        Find("LeftTeacherA").SetActive(position["TeacherA"] == 0);
        Find("RightTeacherA").SetActive(position["TeacherA"] == 1);
        Find("LeftTeacherB").SetActive(position["TeacherB"] == 0);
        Find("RightTeacherB").SetActive(position["TeacherB"] == 1);
        Find("LeftKidsA1").SetActive(position["KidsA1"] == 0);
        Find("RightKidsA1").SetActive(position["KidsA1"] == 1);
        Find("LeftKidsB1").SetActive(position["KidsB1"] == 0);
        Find("RightKidsB1").SetActive(position["KidsB1"] == 1);
        Find("LeftKidsA2").SetActive(position["KidsA2"] == 0);
        Find("RightKidsA2").SetActive(position["KidsA2"] == 1);
        Find("LeftKidsB2").SetActive(position["KidsB2"] == 0);
        Find("RightKidsB2").SetActive(position["KidsB2"] == 1);

        // The seat sprite name comes from the seated key; for example "Dog" in seat 1 loads
        // "question5_Dog".
        if (onBoat[1] == string.Empty)
        {
            Find("OnIkada1").SetActive(false);
        }
        else
        {
            ImageUtils.ChangeSprite(Find("OnIkada1"), "question5_" + onBoat[1]);
            Find("OnIkada1").SetActive(true);
        }

        if (onBoat[2] == string.Empty)
        {
            Find("OnIkada2").SetActive(false);
        }
        else
        {
            ImageUtils.ChangeSprite(Find("OnIkada2"), "question5_" + onBoat[2]);
            Find("OnIkada2").SetActive(true);
        }

        // The raft and both seat images move together by 90 on x between sides: the raft from 0 to
        // 90, the seats from -52 to 38. Seat 1 sits at y 271 and seat 2 at y 175.
        if (boatPosition == 0)
        {
            Find("Ikada").transform.localPosition = new Vector3(0, 0, 0);
            Find("OnIkada1").transform.localPosition = new Vector3(-52, 271, 0);
            Find("OnIkada2").transform.localPosition = new Vector3(-52, 175, 0);
        }
        else
        {
            Find("Ikada").transform.localPosition = new Vector3(90, 0, 0);
            Find("OnIkada1").transform.localPosition = new Vector3(38, 271, 0);
            Find("OnIkada2").transform.localPosition = new Vector3(38, 175, 0);
        }

        // Judging on every redraw means each change, including Undo and ResetGame, is checked and,
        // if it passes, becomes the undo snapshot.
        clearJudge();
    }

    /// <summary>
    /// ButtonMoveがクリックされた時の処理
    /// </summary>
    public void ClickButtonMove()
    {
        // 誰もいなかったら処理しない
        if ((onBoat[1] == string.Empty) && (onBoat[2] == string.Empty))
        {
            return;
        }

        // 先生と先生のリーダーが乗ってなければ処理しない
        if ((onBoat[1] != "Koucho") && (onBoat[1] != "TeacherA") && (onBoat[1] != "TeacherB") && (onBoat[2] != "Koucho") && (onBoat[2] != "TeacherA") && (onBoat[2] != "TeacherB"))
        {
            // At least one of Koucho, TeacherA or TeacherB must be aboard. For example, seats
            // "KidsA1" and "Dog" return here and the raft stays put.
            return;
        }

        // Passengers keep code 2 or 3 while crossing. Flipping boatPosition alone carries them,
        // since clearJudge and ClickOnIkada read the raft side to decide which bank the seats
        // belong to.
        if (boatPosition == 0)
        {
            boatPosition = 1;
        }
        else
        {
            boatPosition = 0;
        }

        // Redraws the raft on its new side and judges the arrival.
        SetImages();
    }

    /// <summary>
    /// 左にいるキャラがクリックされた時の処理
    /// </summary>
    /// <param name="target">クリックされたキャラ名</param>
    public void ClickLeftMember(string target)
    {
        // 川の向こう側に移動中だったら何も処理しない
        if (boatPosition == 1)
        {
            // Only characters on the bank where the raft is can board.
            return;
        }

        // Seat 1 fills first with code 2, then seat 2 with code 3. When both are taken the click
        // changes nothing, but SetImages still runs and rejudges the same state.
        if (onBoat[1] == string.Empty)
        {
            onBoat[1] = target;
            position[target] = 2;
        }
        else if (onBoat[2] == string.Empty)
        {
            onBoat[2] = target;
            position[target] = 3;
        }

        SetImages();
    }

    /// <summary>
    /// 右にいるキャラがクリックされた時の処理
    /// </summary>
    /// <param name="target">クリックされたキャラ名</param>
    public void ClickRightMember(string target)
    {
        // 川のこちら側に移動中だったら何も処理しない
        if (boatPosition == 0)
        {
            // Mirror of ClickLeftMember: boarding from the right bank needs the raft on the right.
            return;
        }

        if (onBoat[1] == string.Empty)
        {
            onBoat[1] = target;
            position[target] = 2;
        }
        else if (onBoat[2] == string.Empty)
        {
            onBoat[2] = target;
            position[target] = 3;
        }

        SetImages();
    }

    /// <summary>
    /// 筏にいるキャラがクリックされた時の処理
    /// </summary>
    /// <param name="number">クリックされた筏の席の番号</param>
    public void ClickOnIkada(int number)
    {
        // Clicking an empty seat does nothing.
        if (onBoat[number] == string.Empty)
        {
            return;
        }

        // The passenger steps off onto the raft's current side, because boatPosition uses the same
        // 0/1 values as the bank codes. For example, with the raft at 1 and "Dog" in seat 2,
        // position["Dog"] becomes 1.
        position[onBoat[number]] = boatPosition;
        onBoat[number] = string.Empty;
        SetImages();
    }

    /// <summary>
    /// クリア判定
    /// </summary>
    public void clearJudge()
    {
        // クリア判定
        if ((position["Koucho"] == 1)
            && (position["Dog"] == 1)
            && (position["TeacherA"] == 1)
            && (position["TeacherB"] == 1)
            && (position["KidsA1"] == 1)
            && (position["KidsA2"] == 1)
            && (position["KidsB1"] == 1)
            && (position["KidsB2"] == 1))
        {
            // Clearing needs all eight codes at 1, so every seat must be emptied on the right
            // bank. This branch returns before the undo copy, so the snapshot keeps the last state
            // before the clear.
            SetClearAdPosition();
            Globals.SetFlags("question5Clear", true, true);
            Sound.PlaySE("Sound/question_clear", 1);
            dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "clear", "clear");
            Find("Result_Clear").SetActive(true);
            return;
        }

        // The rule blocks below count a seated character as being on the raft's side. Here the
        // raft is on the right and Koucho is on the left with the Dog aboard. Any of the other six
        // on the right bank, or riding with the Dog, is with the Dog without Koucho, so the move
        // fails.
        if ((boatPosition == 1) && (position["Koucho"] == 0))
        {
            if ((position["Dog"] == 2) || (position["Dog"] == 3))
            {
                if ((position["TeacherA"] == 1) || (position["TeacherB"] == 1) || (position["KidsA1"] == 1) || (position["KidsA2"] == 1) || (position["KidsB1"] == 1) || (position["KidsB2"] == 1))
                {
                    Find("Result_Failed").SetActive(true);
                    Sound.PlaySE("Sound/boo", 1);
                    return;
                }
                else if ((position["TeacherA"] == 2) || (position["TeacherB"] == 2) || (position["KidsA1"] == 2) || (position["KidsA2"] == 2) || (position["KidsB1"] == 2) || (position["KidsB2"] == 2)
                      || (position["TeacherA"] == 3) || (position["TeacherB"] == 3) || (position["KidsA1"] == 3) || (position["KidsA2"] == 3) || (position["KidsB1"] == 3) || (position["KidsB2"] == 3))
                {
                    Find("Result_Failed").SetActive(true);
                    Sound.PlaySE("Sound/boo", 1);
                    return;
                }
            }
        }

        // The raft carries Koucho to the right while the Dog stays left, so anyone of the six
        // still on the left bank is left with the Dog.
        if ((boatPosition == 1) && (position["Dog"] == 0))
        {
            if ((position["Koucho"] == 2) || (position["Koucho"] == 3))
            {
                if ((position["TeacherA"] == 0) || (position["TeacherB"] == 0) || (position["KidsA1"] == 0) || (position["KidsA2"] == 0) || (position["KidsB1"] == 0) || (position["KidsB2"] == 0))
                {
                    Find("Result_Failed").SetActive(true);
                    Sound.PlaySE("Sound/boo", 1);
                    return;
                }
            }
        }

        // Same as the first Dog check, with the banks swapped: Koucho on the right bank, Dog
        // riding on the left.
        if ((boatPosition == 0) && (position["Koucho"] == 1))
        {
            if ((position["Dog"] == 2) || (position["Dog"] == 3))
            {
                if ((position["TeacherA"] == 0) || (position["TeacherB"] == 0) || (position["KidsA1"] == 0) || (position["KidsA2"] == 0) || (position["KidsB1"] == 0) || (position["KidsB2"] == 0))
                {
                    Find("Result_Failed").SetActive(true);
                    Sound.PlaySE("Sound/boo", 1);
                    return;
                }
                else if ((position["TeacherA"] == 2) || (position["TeacherB"] == 2) || (position["KidsA1"] == 2) || (position["KidsA2"] == 2) || (position["KidsB1"] == 2) || (position["KidsB2"] == 2)
                      || (position["TeacherA"] == 3) || (position["TeacherB"] == 3) || (position["KidsA1"] == 3) || (position["KidsA2"] == 3) || (position["KidsB1"] == 3) || (position["KidsB2"] == 3))
                {
                    Find("Result_Failed").SetActive(true);
                    Sound.PlaySE("Sound/boo", 1);
                    return;
                }
            }
        }

        // Same as the second Dog check, with the banks swapped: Koucho riding on the left, Dog on
        // the right bank.
        if ((boatPosition == 0) && (position["Dog"] == 1))
        {
            if ((position["Koucho"] == 2) || (position["Koucho"] == 3))
            {
                if ((position["TeacherA"] == 1) || (position["TeacherB"] == 1) || (position["KidsA1"] == 1) || (position["KidsA2"] == 1) || (position["KidsB1"] == 1) || (position["KidsB2"] == 1))
                {
                    Find("Result_Failed").SetActive(true);
                    Sound.PlaySE("Sound/boo", 1);
                    return;
                }
            }
        }

        // With Koucho on the left bank and the Dog on the right bank, anyone on the right bank
        // fails at once. Riders fail only when the raft is on the right; for example Koucho 0, Dog
        // 1, boat 1, KidsA1 2 fails.
        if ((position["Koucho"] == 0) && (position["Dog"] == 1))
        {
            if ((position["TeacherA"] == 1) || (position["TeacherB"] == 1) || (position["KidsA1"] == 1) || (position["KidsA2"] == 1) || (position["KidsB1"] == 1) || (position["KidsB2"] == 1))
            {
                Find("Result_Failed").SetActive(true);
                Sound.PlaySE("Sound/boo", 1);
                return;
            }
            else if (boatPosition == 1)
            {
                if ((position["TeacherA"] == 2) || (position["TeacherB"] == 2) || (position["KidsA1"] == 2) || (position["KidsA2"] == 2) || (position["KidsB1"] == 2) || (position["KidsB2"] == 2)
                      || (position["TeacherA"] == 3) || (position["TeacherB"] == 3) || (position["KidsA1"] == 3) || (position["KidsA2"] == 3) || (position["KidsB1"] == 3) || (position["KidsB2"] == 3))
                {
                    Find("Result_Failed").SetActive(true);
                    Sound.PlaySE("Sound/boo", 1);
                    return;
                }
            }
        }

        // This mirrors the check above with the banks swapped: anyone on the left, counting raft
        // passengers when the raft is there, ends up alone with the dog.
        if ((position["Koucho"] == 1) && (position["Dog"] == 0))
        {
            if ((position["TeacherA"] == 0) || (position["TeacherB"] == 0) || (position["KidsA1"] == 0) || (position["KidsA2"] == 0) || (position["KidsB1"] == 0) || (position["KidsB2"] == 0))
            {
                Find("Result_Failed").SetActive(true);
                Sound.PlaySE("Sound/boo", 1);
                return;
            }
            else if (boatPosition == 0)
            {
                if ((position["TeacherA"] == 2) || (position["TeacherB"] == 2) || (position["KidsA1"] == 2) || (position["KidsA2"] == 2) || (position["KidsB1"] == 2) || (position["KidsB2"] == 2)
                      || (position["TeacherA"] == 3) || (position["TeacherB"] == 3) || (position["KidsA1"] == 3) || (position["KidsA2"] == 3) || (position["KidsB1"] == 3) || (position["KidsB2"] == 3))
                {
                    Find("Result_Failed").SetActive(true);
                    Sound.PlaySE("Sound/boo", 1);
                    return;
                }
            }
        }

        // From here on, the B kids may not share TeacherA's side while TeacherB is on the other
        // side, and the A kids may not share TeacherB's side while TeacherA is on the other side.
        // Each block handles one layout of banks and seats. This one covers TeacherA on the left
        // bank, TeacherB on the right bank and a B kid on the left.
        if ((position["TeacherA"] == 0) && (position["TeacherB"] == 1))
        {
            if ((position["KidsB1"] == 0) || (position["KidsB2"] == 0))
            {
                Find("Result_Failed").SetActive(true);
                Sound.PlaySE("Sound/boo", 1);
                return;
            }
        }

        // TeacherB riding counts as being on the right only when the raft is there. With the raft
        // on the left, both teachers share the left side and the B kid is allowed.
        if (position["TeacherA"] == 0)
        {
            if ((position["TeacherB"] == 2) || (position["TeacherB"] == 3))
            {
                if ((position["KidsB1"] == 0) || (position["KidsB2"] == 0))
                {
                    if (boatPosition == 1)
                    {
                        Find("Result_Failed").SetActive(true);
                        Sound.PlaySE("Sound/boo", 1);
                        return;
                    }
                }
            }
        }

        // Mirror: TeacherA on the right bank, TeacherB on the left bank, a B kid on the right.
        if ((position["TeacherA"] == 1) && (position["TeacherB"] == 0))
        {
            if ((position["KidsB1"] == 1) || (position["KidsB2"] == 1))
            {
                Find("Result_Failed").SetActive(true);
                Sound.PlaySE("Sound/boo", 1);
                return;
            }
        }

        // Mirror of the riding-TeacherB case: the raft on the left takes TeacherB away from a B
        // kid on the right.
        if (position["TeacherA"] == 1)
        {
            if ((position["TeacherB"] == 2) || (position["TeacherB"] == 3))
            {
                if ((position["KidsB1"] == 1) || (position["KidsB2"] == 1))
                {
                    if (boatPosition == 0)
                    {
                        Find("Result_Failed").SetActive(true);
                        Sound.PlaySE("Sound/boo", 1);
                        return;
                    }
                }
            }
        }

        // TeacherA and a B kid ride together to the right while TeacherB stays left. For example
        // TeacherA 2, KidsB1 3, TeacherB 0, boat 1 fails.
        if ((position["TeacherA"] == 2) || (position["TeacherA"] == 3))
        {
            if (position["TeacherB"] == 0)
            {
                if ((position["KidsB1"] == 2) || (position["KidsB2"] == 2) || (position["KidsB1"] == 3) || (position["KidsB2"] == 3))
                {
                    if (boatPosition == 1)
                    {
                        Find("Result_Failed").SetActive(true);
                        Sound.PlaySE("Sound/boo", 1);
                        return;
                    }
                }
            }
        }

        // Same pair riding to the left while TeacherB is on the right bank.
        if ((position["TeacherA"] == 2) || (position["TeacherA"] == 3))
        {
            if (position["TeacherB"] == 1)
            {
                if ((position["KidsB1"] == 2) || (position["KidsB2"] == 2) || (position["KidsB1"] == 3) || (position["KidsB2"] == 3))
                {
                    if (boatPosition == 0)
                    {
                        Find("Result_Failed").SetActive(true);
                        Sound.PlaySE("Sound/boo", 1);
                        return;
                    }
                }
            }
        }

        // TeacherA riding on the left joins a B kid on the left bank, away from TeacherB on the
        // right.
        if ((position["TeacherA"] == 2) || (position["TeacherA"] == 3))
        {
            if (position["TeacherB"] == 1)
            {
                if ((position["KidsB1"] == 0) || (position["KidsB2"] == 0))
                {
                    if (boatPosition == 0)
                    {
                        Find("Result_Failed").SetActive(true);
                        Sound.PlaySE("Sound/boo", 1);
                        return;
                    }
                }
            }
        }

        // TeacherA riding on the right joins a B kid on the right bank, away from TeacherB on the
        // left.
        if ((position["TeacherA"] == 2) || (position["TeacherA"] == 3))
        {
            if (position["TeacherB"] == 0)
            {
                if ((position["KidsB1"] == 1) || (position["KidsB2"] == 1))
                {
                    if (boatPosition == 1)
                    {
                        Find("Result_Failed").SetActive(true);
                        Sound.PlaySE("Sound/boo", 1);
                        return;
                    }
                }
            }
        }

        // The blocks from here repeat the same eight layouts with the teachers swapped, checking
        // KidsA1 and KidsA2 against TeacherB.
        if ((position["TeacherB"] == 0) && (position["TeacherA"] == 1))
        {
            if ((position["KidsA1"] == 0) || (position["KidsA2"] == 0))
            {
                Find("Result_Failed").SetActive(true);
                Sound.PlaySE("Sound/boo", 1);
                return;
            }
        }

        // TeacherA riding to the right leaves the A kids on the left with TeacherB.
        if (position["TeacherB"] == 0)
        {
            if ((position["TeacherA"] == 2) || (position["TeacherA"] == 3))
            {
                if ((position["KidsA1"] == 0) || (position["KidsA2"] == 0))
                {
                    if (boatPosition == 1)
                    {
                        Find("Result_Failed").SetActive(true);
                        Sound.PlaySE("Sound/boo", 1);
                        return;
                    }
                }
            }
        }

        // Mirror: TeacherB on the right bank, TeacherA on the left bank, an A kid on the right.
        if ((position["TeacherB"] == 1) && (position["TeacherA"] == 0))
        {
            if ((position["KidsA1"] == 1) || (position["KidsA2"] == 1))
            {
                Find("Result_Failed").SetActive(true);
                Sound.PlaySE("Sound/boo", 1);
                return;
            }
        }

        // TeacherA riding to the left leaves the A kids on the right with TeacherB.
        if (position["TeacherB"] == 1)
        {
            if ((position["TeacherA"] == 2) || (position["TeacherA"] == 3))
            {
                if ((position["KidsA1"] == 1) || (position["KidsA2"] == 1))
                {
                    if (boatPosition == 0)
                    {
                        Find("Result_Failed").SetActive(true);
                        Sound.PlaySE("Sound/boo", 1);
                        return;
                    }
                }
            }
        }

        // TeacherB and an A kid ride together to the right while TeacherA is on the left bank.
        if ((position["TeacherB"] == 2) || (position["TeacherB"] == 3))
        {
            if (position["TeacherA"] == 0)
            {
                if ((position["KidsA1"] == 2) || (position["KidsA2"] == 2) || (position["KidsA1"] == 3) || (position["KidsA2"] == 3))
                {
                    if (boatPosition == 1)
                    {
                        Find("Result_Failed").SetActive(true);
                        Sound.PlaySE("Sound/boo", 1);
                        return;
                    }
                }
            }
        }

        // Same pair riding to the left while TeacherA is on the right bank.
        if ((position["TeacherB"] == 2) || (position["TeacherB"] == 3))
        {
            if (position["TeacherA"] == 1)
            {
                if ((position["KidsA1"] == 2) || (position["KidsA2"] == 2) || (position["KidsA1"] == 3) || (position["KidsA2"] == 3))
                {
                    if (boatPosition == 0)
                    {
                        Find("Result_Failed").SetActive(true);
                        Sound.PlaySE("Sound/boo", 1);
                        return;
                    }
                }
            }
        }

        // TeacherB riding on the left joins an A kid on the left bank, away from TeacherA on the
        // right.
        if ((position["TeacherB"] == 2) || (position["TeacherB"] == 3))
        {
            if (position["TeacherA"] == 1)
            {
                if ((position["KidsA1"] == 0) || (position["KidsA2"] == 0))
                {
                    if (boatPosition == 0)
                    {
                        Find("Result_Failed").SetActive(true);
                        Sound.PlaySE("Sound/boo", 1);
                        return;
                    }
                }
            }
        }

        // TeacherB riding on the right joins an A kid on the right bank, away from TeacherA on the
        // left.
        if ((position["TeacherB"] == 2) || (position["TeacherB"] == 3))
        {
            if (position["TeacherA"] == 0)
            {
                if ((position["KidsA1"] == 1) || (position["KidsA2"] == 1))
                {
                    if (boatPosition == 1)
                    {
                        Find("Result_Failed").SetActive(true);
                        Sound.PlaySE("Sound/boo", 1);
                        return;
                    }
                }
            }
        }

        // undo用変数を現在の状態に更新
        positionUndo["Koucho"] = position["Koucho"];
        // This point is reached only when every rule above passed and the puzzle is not cleared,
        // so the snapshot always holds a passing, unfinished state.
        positionUndo["Dog"] = position["Dog"];
        positionUndo["TeacherA"] = position["TeacherA"];
        positionUndo["TeacherB"] = position["TeacherB"];
        positionUndo["KidsA1"] = position["KidsA1"];
        positionUndo["KidsA2"] = position["KidsA2"];
        positionUndo["KidsB1"] = position["KidsB1"];
        positionUndo["KidsB2"] = position["KidsB2"];
        // Seat names are saved together with the positions so that, after undo, each seated name
        // still matches its 2 or 3 code.
        onBoatUndo[1] = onBoat[1];
        onBoatUndo[2] = onBoat[2];
        boatPositionUndo = boatPosition;
    }

    /// <summary>
    /// Restores the last snapshot saved by clearJudge. positionUndo starts empty, so this relies on
    /// clearJudge having passed at least once; ResetGame in OnChangeScenery does that with the
    /// starting state. SetImages then redraws and rejudges, which saves the same snapshot again.
    /// </summary>
    public void Undo()
    {
        position["Koucho"] = positionUndo["Koucho"];
        position["Dog"] = positionUndo["Dog"];
        position["TeacherA"] = positionUndo["TeacherA"];
        position["TeacherB"] = positionUndo["TeacherB"];
        position["KidsA1"] = positionUndo["KidsA1"];
        position["KidsA2"] = positionUndo["KidsA2"];
        position["KidsB1"] = positionUndo["KidsB1"];
        position["KidsB2"] = positionUndo["KidsB2"];
        onBoat[1] = onBoatUndo[1];
        onBoat[2] = onBoatUndo[2];
        boatPosition = boatPositionUndo;
        SetImages();
    }

    /// <summary>
    /// クリア時の広告表示
    /// </summary>
    public static void SetClearAdPosition()
    {
        // On clear, the icon ad and the banner are both shown at fixed offsets.
        AdManager manager = AdManager.GetInstance();
        manager.Get("IMobileIconAd2").Show();
        manager.Get("IMobileIconAd2").Move(0, 287);
        manager.Get("IMobileBannerAd").Show();
        manager.Get("IMobileBannerAd").Move(0, -285);
    }

    /// <summary>
    /// ギブアップ時の広告表示
    /// </summary>
    public static void SetGiveUpAdPosition()
    {
        AdManager manager = AdManager.GetInstance();
        // On give-up, the icon ad is hidden and the banner is moved to a different offset from the
        // one used on clear.
        manager.Get("IMobileIconAd2").Hide();
        manager.Get("IMobileBannerAd").Show();
        manager.Get("IMobileBannerAd").Move(0, -182);
    }
}
