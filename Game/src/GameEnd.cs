/*
 * Runs one step of the end-of-battle state each frame. It counts EndTime down, starts the win
 * presentation once the opposing side is all dead, and hands the result to a handler for the
 * battle type once the timer expires. It reads and writes shared battle state in GameGlobal: the
 * skip and testing flags, EnterBattleID, IsFightWin and EnterBattleType. Each path that finishes
 * ends by switching the game state to "GamePause".
 */
using Common;
using UnityEngine;
using Robot;

/// <summary>
/// Runs the end-of-battle sequence: victory presentation once enemies are dead, then the result
/// handlers after EndTime runs out.
/// </summary>
public class GameEnd : ClientState
{
    /// <summary>
    /// Counts down from 2 s. Only the 0.8 s and 0 s thresholds below are checked.
    /// </summary>
    public float EndTime = 2f;

    public GameEnd()
    {
        Name = "GameEnd";
    }

    /// <summary>
    /// A new instance starts with EndTime at its initial 2 s.
    /// </summary>
    public override Common.State CreateInstance()
    {
        return new GameEnd();
    }

    public override void OnUpdate(float elapsedTime)
    {

        // Uses Time.deltaTime, not the elapsedTime argument. At 60 fps that is about 0.0167 s a
        // frame, so 0.8 is reached after about 72 frames and 0 after about 120.
        EndTime -= Time.deltaTime;


        // Testing battles skip the victory presentation and only reach the timer block below.
        if (!GameGlobal.IsGoTestingBattle)
        {
            bool IsAllDead = false;
            if (GameGlobal.IsSkipBattle)
            {
                // Skipped battles check the simulated units with the Test variant; animated
                // battles check the live units.
                IsAllDead = GameGlobal.IsTargetAllDeadTest();
            }
            else
            {
                IsAllDead = GameGlobal.IsTargetAllDead();
            }

            // The victory presentation starts once 1.2 s of the 2 s timer have passed, and it does
            // so only for real battles, not testing ones.
            if (IsAllDead && EndTime <= 0.8f)
            {
                // Battles in the Ore scene skip the record and talk check and go straight to the
                // presentation.
                if (!GameGlobal.IsInOreScene)
                {
                    // For a battle not yet in the player's record, an end talk (TalkList[2] other
                    // than "0") plays before the victory presentation.
                    if (!Hero.playerData.battleData.BattleList.ContainsKey(GameGlobal.EnterBattleID))
                    {
                        if (!BattleParser.BattleDefInfos.ContainsKey(GameGlobal.EnterBattleID))
                        {
                            // A battle ID with no definition stays in GameEnd each frame without
                            // finishing.
                            return;
                        }
                        var curDef = BattleParser.BattleDefInfos[GameGlobal.EnterBattleID];

                        // On a loss this branch does nothing; the loss is handled only when the
                        // timer expires.
                        if (GameGlobal.IsFightWin)
                        {
                            if (curDef.TalkList[2] != "0")
                            {
                                GameGlobal.CreateTalk(TalkItemType.EndAttack, curDef.TalkList[2]);
                                // When a talk is created, the music and camera changes in the else
                                // branch are not made by GameEnd.
                                GameGlobal.SetGameState("GamePause");
                            }
                            else
                            {
                                // The scene's "BGM" AudioSource is paused before WinBGM is
                                // activated. A null WinBGM leaves the music paused with nothing in
                                // its place.
                                GameObject objBGM = Object.FindObjectOfType<GameCtrl>().WinBGM;
                                if (GameObject.Find("BGM") != null) GameObject.Find("BGM").GetComponent<AudioSource>().Pause();
                                if (objBGM != null)
                                {
                                    objBGM.SetActive(true);
                                }

                                // The end camera is activated before the CameraEvent object is
                                // disabled. FindObjectOfType skips inactive objects, so with the
                                // order reversed the second lookup would return null.
                                Object.FindObjectOfType<CameraEvent>().BattleEndCamera.SetActive(true);
                                Object.FindObjectOfType<CameraEvent>().gameObject.SetActive(false);

                                // Indices 6 to 11 of AttackPosList are the slots whose occupants
                                // are destroyed for the end camera.
                                for (int i = 6; i < 12; i++)
                                {
                                    var obj1 = GameGlobal.AttackPosList[i].GetComponent<CameraPos>().MyObj;

                                    if (obj1 != null)
                                    {
                                        Object.Destroy(obj1);
                                    }
                                }

                                GameGlobal.SetGameState("GamePause");
                            }
                        }
                    }
                    else
                    {
                        // Battles already in the player's record replay the same presentation
                        // without any end talk.
                        GameObject objBGM = Object.FindObjectOfType<GameCtrl>().WinBGM;
                        if (GameObject.Find("BGM") != null) GameObject.Find("BGM").GetComponent<AudioSource>().Pause();
                        if (objBGM != null)
                        {
                            objBGM.SetActive(true);
                        }

                        Object.FindObjectOfType<CameraEvent>().BattleEndCamera.SetActive(true);
                        Object.FindObjectOfType<CameraEvent>().gameObject.SetActive(false);

                        for (int i = 6; i < 12; i++)
                        {
                            var obj1 = GameGlobal.AttackPosList[i].GetComponent<CameraPos>().MyObj;

                            if (obj1 != null)
                            {
                                Object.Destroy(obj1);
                            }
                        }

                        GameGlobal.SetGameState("GamePause");
                    }
                }
                else
                {
                    GameObject objBGM = Object.FindObjectOfType<GameCtrl>().WinBGM;
                    if (GameObject.Find("BGM") != null) GameObject.Find("BGM").GetComponent<AudioSource>().Pause();
                    if (objBGM != null)
                    {
                        objBGM.SetActive(true);
                    }

                    Object.FindObjectOfType<CameraEvent>().BattleEndCamera.SetActive(true);
                    Object.FindObjectOfType<CameraEvent>().gameObject.SetActive(false);

                    for (int i = 6; i < 12; i++)
                    {
                        var obj1 = GameGlobal.AttackPosList[i].GetComponent<CameraPos>().MyObj;

                        if (obj1 != null)
                        {
                            Object.Destroy(obj1);
                        }
                    }

                    GameGlobal.SetGameState("GamePause");
                }
            }
        }

        // Once the timer reaches 0, the result is passed to the handler for the battle type; types
        // not listed get no handler.
        if (EndTime <= 0f)
        {
            // Cleared when the timer expires, before any result handler runs.
            GameGlobal.IsVsOtherPlayer = false;

            if (GameObject.Find("LoseOrWinText") != null)
            {
                // Blanks the win or lose label if it is present in the scene.
                GameObject.Find("LoseOrWinText").GetComponent<UILabel>().text = string.Empty;
            }
            // IsFightWin picks between the Win and Lose handler for the battle type.
            if (GameGlobal.IsFightWin)
            {
                switch (GameGlobal.EnterBattleType)
                {
                    case GameGlobal.BattleType.PVE:
                        GameGlobal.PVE_Win();
                        break;
                    case GameGlobal.BattleType.PVP_OnLine:
                        GameGlobal.PVP_OnLine_Win();
                        break;
                    case GameGlobal.BattleType.PVP_UnLine:
                        GameGlobal.PVP_UnLine_Win();
                        break;
                    case GameGlobal.BattleType.Snatch:
                        GameGlobal.Snatch_Win();
                        break;
                    case GameGlobal.BattleType.PVP_Ore:
                        GameGlobal.PVP_Ore_Win();
                        break;
                }
            }
            else
            {
                // In testing battles a loss still reaches its handler, but the music is left
                // unchanged.
                if (!GameGlobal.IsGoTestingBattle)
                {
                    // The lose music is not played in testing battles.
                    GameObject objBGM = Object.FindObjectOfType<GameCtrl>().LoseBGM;
                    if (GameObject.Find("BGM") != null) GameObject.Find("BGM").GetComponent<AudioSource>().Pause();
                    if (objBGM != null)
                    {
                        objBGM.SetActive(true);
                    }
                }

                switch (GameGlobal.EnterBattleType)
                {
                    case GameGlobal.BattleType.PVE:
                        GameGlobal.PVE_Lose();
                        break;
                    case GameGlobal.BattleType.PVP_OnLine:
                        GameGlobal.PVP_OnLine_Lose();
                        break;
                    case GameGlobal.BattleType.PVP_UnLine:
                        GameGlobal.PVP_UnLine_Lose();
                        break;
                    case GameGlobal.BattleType.Snatch:
                        GameGlobal.Snatch_Lose();
                        break;
                    case GameGlobal.BattleType.PVP_Ore:
                        GameGlobal.PVE_Ore_Lose();
                        break;
                }
            }
            // Runs for every battle type, including types with no handler. When all targets are
            // dead and EndTime is already at or below 0, the presentation block and this block
            // both run in the same frame.
            GameGlobal.SetGameState("GamePause");

        }
    }
}
