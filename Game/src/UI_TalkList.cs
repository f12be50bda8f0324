using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Item에 적용 가능한 자식 Component들을 순서대로 index를 이동하며 Open하는 코드
/// index를 참조하여 TalkItemType를 판별, 각 상황에 맞는 함수 호출
/// </summary>
public class UI_TalkList : MonoBehaviour
{
    /// <summary>
    /// 에디터상에서 Item에 TalkItemType Setting 설정 유무에 따라 진행되는 함수 적용 유무
    /// </summary>
    [HideInInspector]
    public TalkItemType type;
    /// <summary>
    /// 각 Item GameObject에 붙어있는 UI_TalkIitem Component 순서대로 Open
    /// </summary>
    [HideInInspector]
    public int TalkIndex;
    private AudioClip audio;
    [HideInInspector]
    public List<UI_TalkItem> list = new List<UI_TalkItem>();//이 오브젝트의 talkitem을 담는 리스트

    void Start()
    {
        TalkIndex = 0;
        

        list.Clear();
        list.AddRange(this.GetComponents<UI_TalkItem>());//이 오브젝트의 talkitem을 추가
        // With no items nothing opens, and the first OpenNextTalk goes straight to the ending
        // action.
        if (list.Count == 0)
        {
            return;
        }

        list[TalkIndex].OpenTalk();
    }

    /// <summary>
    /// Item에 설정된 다음 component open
    /// 종료되는 index의 TalkType에 따라 실행되는 함수 적용 유무
    /// </summary>
    public void OpenNextTalk()
    {
        // An AudioSource must sit on this object; the sound is stopped only when a clip is
        // assigned.
        if (GetComponent<AudioSource>().clip != null)
        {
            GetComponent<AudioSource>().Stop();
        }
        //다음 component을 open 할 시 이전 오디오 정지


        TalkIndex++;
        // Past the last item the index keeps growing, so every later call re-runs the ending
        // branch.
        if (TalkIndex < list.Count)// index 유효성 검사
        {
            list[TalkIndex].OpenTalk();
        }
        else
        {
            switch (type)//종료시 실행되는 함수 적용 유무
            {
                case TalkItemType.JumpBattle:
                    GameGlobal.GoBattle();//전투씬 이동
                    break;

                case TalkItemType.BeginAttack:
                    if (GameGlobal.IsExhibition == false)
                    {
                        GameGlobal.curUictrl.ChangeSpeedBtn.SetActive(true);
                        GameGlobal.curUictrl.SkipBtn.SetActive(true);
                        GameGlobal.curUictrl.MagicUI.SetActive(true);
                        GameGlobal.curUictrl.RoundCount.SetActive(true);
                    }
                    else
                    {
                        // In exhibition with battle 211, this speed stays at 2; every other battle
                        // resets it to 1 below.
                        Time.timeScale = 2;
                    }
                    if (GameGlobal.EnterBattleID == 211)
                    {
                        GameGlobal.IsPlayBeforeBattle = true;
                        GameGlobal.SetGameState("WaitGameBeforeEffect");
                    }
                    else
                    {
                        GameGlobal.IsPlayBeforeBattle = true;
                        GameGlobal.SetGameState("WaitGameBeforeEffect");
                        if (GameGlobal.IsExhibition)
                        {
                            FindObjectOfType<UiCtrl>().SkipExhibition.SetActive(true);
                            Time.timeScale = 1;
                        }
                    }
                    break;

               
                case TalkItemType.EndAttack:
                    GameObject itTemp = FindObjectOfType<GameCtrl>().WinBGM;
                    if (GameObject.Find("BGM") != null) GameObject.Find("BGM").GetComponent<AudioSource>().Pause();
                    if (itTemp != null)
                    {
                        itTemp.SetActive(true); 
                    }
                    
                    // Both lines must run in this order: once the CameraEvent object is inactive,
                    // FindObjectOfType no longer finds it.
                    FindObjectOfType<CameraEvent>().BattleEndCamera.SetActive(true);
                    FindObjectOfType<CameraEvent>().gameObject.SetActive(false);

                    // Slots 6 to 11 of AttackPosList are cleared here, so the list needs at least
                    // 12 entries, each with a CameraPos.
                    for (int i = 6; i < 12; i++)
                    {
                        GameObject tempdestory = GameGlobal.AttackPosList[i].GetComponent<CameraPos>().MyObj;
                        if (tempdestory != null)
                        {
                            Destroy(tempdestory);
                        }
                    }
                    GameGlobal.SetGameState("GamePause");
                    break;

                default:
                    // Types with no ending action return here, so the dialogue object is not
                    // destroyed and each later call runs this branch again.
                    return;

            }
            // Destroying the parent also removes this component and every talk item on it.
            Destroy(this.transform.parent.gameObject);
        }
    }


}
