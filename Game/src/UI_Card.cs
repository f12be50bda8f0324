/*
 * Runs the card-draw screen. It sends single or ten-draw requests to the server and shows each
 * result by animating a robot model into a select-card slot; after a ten-draw, the player can
 * scroll the slots sideways. OpenOneCardUI and OpenTenCardUI spawn the card scene through
 * LoadCardObj, gather the active SelectCardItem slots, and reset them with ClearOneCard or
 * ClearTenCard. For ten draws, UpdateTenCard hands the results to UpdateAllCards, which pairs each
 * result with a slot in order; LookAllMachine then starts the slot rotation that FixedUpdate
 * drives. Most state is shared through GameGlobal fields such as IsGetCarding, MovePointCount,
 * Xdelta and CardMoveCount.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Robot;

public class UI_Card : MonoBehaviour 
{
    #region
    ///UI
    public GameObject LookAllMachineBtn;    //查看盒子按钮
    public GameObject SelectCardItems;      //11个选择框
    public GameObject GetCardBtnAgain;
    public GameObject CloseSelectCard;
    public GameObject TenCardConfirm;
    public GameObject UI_Card_Equip;        //装备
    public GameObject UI_Card_Role;         //角色
    public GameObject CloseTenCard;
    public GameObject BodyClickBtn;
    public GameObject TenCardUI;
    public GameObject CloseBtn;

    public UILabel NameLabel;
    #endregion

    public int curCardItemIndex;                                        //一键抽卡的Item次数
    public int CardIndex;                                               //选择的卡片
    
    public bool isGetTenCardAgain;                                      //重新获得10张卡牌，则不应该继续loacrobot
    public bool isShowBtn;

    public List<CardPlayData_Finish> LinShiCardPlayData_Finishs = new List<CardPlayData_Finish>();//临时的robot数据

    public List<SelectCardItem> TenSelectCardItems = new List<SelectCardItem>();//移动中选择框中的物品
    public List<SelectCardItem> AllSelectCardItems = new List<SelectCardItem>();//界面中的11个选择框

    public List<GameObject> TenCardInfoPos = new List<GameObject>();        //UI上10个名字出现的位置
    public List<GameObject> OneCardInfoPos = new List<GameObject>();        //UI上1个名字出现的位置

    public List<GameObject> QuatityList = new List<GameObject>();           //品阶列表

    public int curMachineDefid = -1;
    public bool isMove = false;                             //是否可以移动

    public List<SelectCardItem> TenCardItems = new List<SelectCardItem>();

    /// <summary>
    /// Hides the city button panels on every enable. While GameGlobal.isUpdate is false, the first
    /// enable only sets it to true and returns, so UI_Card_Role is shown only on enables after
    /// that.
    /// </summary>
    private void OnEnable()
    {
        GameGlobal.HideMainCityBtnPanel();
        GameGlobal.HideOtherCityBtnPanel();
        if (!GameGlobal.isUpdate)
        {
            GameGlobal.isUpdate = true;
            return;
        }
        UI_Card_Role.SetActive(true);
    }
  
    /// <summary>
    /// 查看机体详细
    /// </summary>
    public void LookMachineDetail()
    {
        // A tap is ignored while a drag is still going: the same 1-unit Xdelta threshold that
        // FixedUpdate uses for moving, or any pending MovePointCount.
        if (Mathf.Abs(GameGlobal.Xdelta) >= 1f)
        {
            return;
        }
        if (GameGlobal.MovePointCount != 0)
        {
            return;
        }
        if (!MachineParser.MachineDefInfos.ContainsKey(curMachineDefid))
        {
            return;
        }
        var curMachine = MachineParser.MachineDefInfos[curMachineDefid];
        if (GameGlobal.curHideUI_Back != null)
        {
            Destroy(GameGlobal.curHideUI_Back);
        }
        if (GameGlobal.CurCardObj != null)
        {
            GameGlobal.CurCardObj.SetActive(false);
        }
        GameGlobal.MovePointCount = 0;
        // Records this panel in CurEnableObj and hides it. It then opens UI_PlayerPhaseUp with a
        // one-entry machine list at index 0 and the "SelectMachineInfoInCard" mode.
        GameGlobal.CurEnableObj = this.gameObject;
        GameGlobal.CurEnableObj.SetActive(false);
        GameGlobal.CurrPictureMachineDefs.Clear();
        GameGlobal.curSelectPictureMachineIndex = 0;
        GameGlobal.CurrPictureMachineDefs.Add(curMachine);
        GameGlobal.curOpenMachineInfoType = "SelectMachineInfoInCard";
        GameGlobal.OpenInterface("UI_PlayerPhaseUp", false);
    }

    /// <summary>
    /// 显示机体信息
    /// </summary>
    public void ShowCurrMachineInfo()
    {        
        if (!MachineParser.MachineDefInfos.ContainsKey(curMachineDefid))
        {
            return;
        }
        var curMachine = MachineParser.MachineDefInfos[curMachineDefid];
        NameLabel.text = curMachine.MachineName;
        foreach (var curQuatity in QuatityList)
        {
            if (curQuatity == null)
            {
                continue;
            }
            curQuatity.SetActive(false);
            // Quality markers are matched by 1-based list position, so itemLevel 3 shows
            // QuatityList[2]; a level outside 1..Count leaves every marker hidden.
            if ((QuatityList.IndexOf(curQuatity) + 1) == (int)curMachine.itemLevel)
            {
                curQuatity.SetActive(true);
            }
        }
    }

    public void LookAllMachine()
    {
        LookAllMachineBtn.SetActive(false);
        StartCoroutine(SelectCardMoveStartPoint());
    }

    #region 抽卡动作

    //直接重抽
    public void GetCardAgain()
    {
        // Three checks must all pass before a redraw: no draw in flight, room in the bag, and
        // enough currency for one draw. ClearOneCard sets IsGetCarding to false, so GetOneCard
        // must run after it to set the flag to true again.
        if (GameGlobal.IsGetCarding)
        {
            return;
        }
        if (!Robot.Hero.playerData.InventoryBag.CanDoSomething())
        {
            GameGlobal.Remind("背包已满请速度清理");
            return;
        }
        if (!GameGlobal.IsCardMoneyEnough(CardIndex, 1))
        {
            return;
        }
        isShowBtn = false;
        ClearOneCard();
        GetOneCard();
    }

    //10次重抽
    public void GetTenCardAgain()
    {
        // Unlike GetCardAgain, there is no IsGetCarding guard here; it checks the bag and the cost
        // of 10 draws, then resets and sends.
        if (!Robot.Hero.playerData.InventoryBag.CanDoSomething())
        {
            GameGlobal.Remind("背包已满请速度清理");
            return;
        }
        if (!GameGlobal.IsCardMoneyEnough(CardIndex, 10))
        {
            return;
        }
        ClearTenCard();
        GetTenCard();
    }

    public void UpdateOneCardAgain()
    {
        // isShowBtn makes repeated calls start the delayed reveal only once per draw; GetCardAgain
        // and OpenOneCardUI set it back to false.
        if (isShowBtn)
        {
            return;
        }
        isShowBtn = true;
        StartCoroutine(DelayShowOneCardBtn());
    }

    private IEnumerator DelayShowOneCardBtn()
    {
        // After 0.1 s it re-enables closing, shows the redraw button and clears IsGetCarding,
        // which unblocks GetCardAgain.
        yield return new WaitForSeconds(0.1f);
        CloseSelectCard.GetComponent<BoxCollider>().enabled = true;
        GetCardBtnAgain.SetActive(true);
        GameGlobal.IsGetCarding = false;
    }

    public void GetOneCard()
    {
        GameGlobal.IsGetCarding = true;
        GameGlobal.isOneTimeCard = true;
        PK_CardGet_SYN curPk = new PK_CardGet_SYN();
        curPk.GetCardIndex = this.CardIndex;
        curPk.GetNum = 1;
        Global.Send(curPk, true);
    }

    public void GetTenCard()
    {
        curCardItemIndex = 0;
        // isGetTenCardAgain makes a running SelectCardMoveStartPoint loop stop; UpdateAllCards
        // sets it back to false once every result has been shown.
        isGetTenCardAgain = true;
        GameGlobal.isOneTimeCard = false;
        PK_CardGet_SYN curPk = new PK_CardGet_SYN();
        curPk.GetCardIndex = this.CardIndex;
        curPk.GetNum = 10;
        Global.Send(curPk, true);
    }

    public void OpenOneCardUI()
    {
        GameGlobal.HideUI_Back();
        // LoadCardObj must run before ClearOneCard because it refills AllSelectCardItems, the
        // slots that ClearOneCard resets.
        LoadCardObj(true);
        ClearOneCard();
        isShowBtn = false;
        CloseBtn.transform.parent.gameObject.SetActive(false);
        // GetEnableEventObj hides the current EnableEvent panel and returns it; that panel and the
        // close button's parent are listed in the close control's OpenInterfaces.
        CloseSelectCard.GetComponent<CloseAndOpen>().OpenInterfaces.Clear();
        CloseSelectCard.GetComponent<CloseAndOpen>().OpenInterfaces.Add(GetEnableEventObj());
        CloseSelectCard.GetComponent<CloseAndOpen>().OpenInterfaces.Add(CloseBtn.transform.parent.gameObject);
    }

    public void OpenTenCardUI()
    {
        GameGlobal.HideUI_Back();
        LoadCardObj(false);
        ClearTenCard();
        CloseBtn.transform.parent.gameObject.SetActive(false);     
        CloseTenCard.GetComponent<CloseAndOpen>().OpenInterfaces.Clear();
        CloseTenCard.GetComponent<CloseAndOpen>().OpenInterfaces.Add(GetEnableEventObj());
        CloseTenCard.GetComponent<CloseAndOpen>().OpenInterfaces.Add(CloseBtn.transform.parent.gameObject);
    }

    #region 关闭过程

    public void UpdateTenCard()
    {
        // This assigns the same list object, so the RemoveAt calls in UpdateAllCards also consume
        // GameGlobal.newCardPlayData.
        LinShiCardPlayData_Finishs = GameGlobal.newCardPlayData;
        StartCoroutine(UpdateAllCards());
    }

    IEnumerator UpdateAllCards()
    {
        // Result lists and slot lists are consumed front-first in step, so result i goes to slot
        // i; the loop stops when either list runs out, for example after 10 iterations with 10
        // results and 11 slots.
        TenSelectCardItems.Clear();
        TenSelectCardItems.AddRange(AllSelectCardItems);
        while (LinShiCardPlayData_Finishs.Count > 0 && TenSelectCardItems.Count > 0)
        {
            yield return StartCoroutine(ShowCardItemUI());

            // If the ten-card UI was closed during an animation, the coroutine exits here. The
            // confirm buttons stay hidden, and isGetTenCardAgain stays true.
            if (!TenCardUI.activeSelf)
            {
                yield break;
            }
            LinShiCardPlayData_Finishs.RemoveAt(0);
            TenSelectCardItems.RemoveAt(0);
        }
        yield return new WaitForSeconds(1f);
        isGetTenCardAgain = false;
        TenCardConfirm.SetActive(true);
        LookAllMachineBtn.SetActive(true);
        CloseTenCard.GetComponent<BoxCollider>().enabled = true;
    }

    IEnumerator ShowCardItemUI()
    {
        if (!TenCardUI.activeSelf)
        {
            yield break;
        }

        var namepos = TenSelectCardItems[0].NamePos;
        var robotpos = TenSelectCardItems[0].RobotPos;
        var curTeXiao = TenSelectCardItems[0].curTeXiao;

        if (robotpos == null)
        {
            yield break;
        }
        // The robot starts 12 units above the slot, and its RotationObj is turned off while
        // MoveRobotObj lowers it to endpos.
        robotpos.transform.localPosition = new Vector3(0f, 12f, 0f);
        robotpos.SetActive(true);
        robotpos.GetComponent<RotationObj>().enabled = false;    
        // ObjRandomNum is used as the machine definition id for this slot's model, name and
        // quality.
        int curDefId = LinShiCardPlayData_Finishs[0].curCardPlayData.ObjRandomNum;
        TenSelectCardItems[0].MachineDefID = curDefId;
        TenSelectCardItems[0].UpdateMachineInfo();
        GameGlobal.LoadConnectMachine(-1, curDefId, robotpos);
        GameGlobal.AddCardEffect(curTeXiao);

        bool isGoodMachine = false;
        if (MachineParser.MachineDefInfos.ContainsKey(curDefId))
        {
            var curMachineDef = MachineParser.MachineDefInfos[curDefId];
            // Results with itemLevel 5 or higher get a close-up; any other result, or an id
            // missing from MachineDefInfos, just waits the 0.12 s gap.
            if ((int)curMachineDef.itemLevel >= 5)
            {
                isGoodMachine = true;
            }
        }
        StartMoveRobotObj(robotpos, curTeXiao, TenSelectCardItems[0].gameObject, curDefId);
        if (isGoodMachine)
        {
            // This waits for the descent started above to snap exactly to endpos; MoveRobotObj
            // assigns endpos directly, so the check does end.
            while (true)
            {
                if (Vector3.SqrMagnitude(robotpos.transform.localPosition - endpos) < 0.001f)
                {
                    robotpos.transform.localPosition = endpos;
                    break;
                }
                yield return null;
            }
            // Every other slot and its effect are hidden, so only this robot is visible while its
            // parent flies to the camera.
            int curIndex = AllSelectCardItems.IndexOf(TenSelectCardItems[0]);
            for (int i = 0; i < AllSelectCardItems.Count; i ++)
            {
                if (AllSelectCardItems[i] == null)
                {
                    continue;
                }
                if (i == curIndex)
                {
                    continue;
                }
                Common.Helper.DestroyChildren(AllSelectCardItems[i].curTeXiao);
                AllSelectCardItems[i].ConnectNameInfo.SetActive(false);
                AllSelectCardItems[i].gameObject.SetActive(false);
            }
            yield return StartCoroutine(WaitMoveToCamera(robotpos.transform.parent.gameObject, namepos));
            // When slots are restored, names are shown only up to the current index, so slots that
            // have not been revealed yet keep their names hidden.
            for (int i = 0; i < AllSelectCardItems.Count; i ++)
            {
                if (AllSelectCardItems[i] == null)
                {
                    continue;
                }
                AllSelectCardItems[i].gameObject.SetActive(true);
                AllSelectCardItems[i].ConnectNameInfo.SetActive(true);
                if (i > curIndex)
                {
                    AllSelectCardItems[i].ConnectNameInfo.SetActive(false);
                }
            }
        }

        yield return new WaitForSeconds(0.12f);
    }

    IEnumerator WaitMoveToCamera(GameObject MoveObj, GameObject NameObj)
    {
        var CameraObj = GameObject.Find("Camera_Card");
        if (CameraObj == null || MoveObj == null || NameObj == null)
        {
            yield break;
        }
        Vector3 curStartPos = MoveObj.transform.position;
        // The target is taken in world axes from Camera_Card's position, 5 units along world
        // forward and 3 units down, not relative to the camera's facing.
        Vector3 curEndPos = CameraObj.transform.position + Vector3.forward * 5f - Vector3.up * 3f;
        while (true)
        {
            // Each frame closes 10% of the remaining gap, so timing depends on frame rate; from 10
            // units away it takes about 44 frames to get inside 0.1 units (squared distance 0.01).
            MoveObj.transform.position = Vector3.Lerp(MoveObj.transform.position, curEndPos, 0.1f);
            if (Vector3.SqrMagnitude(MoveObj.transform.position - curEndPos) < 0.01f)
            {
                break;
            }
            yield return null;
        }
        // The robot holds for 1.5 s. The return trip uses a tighter 0.01-unit stop and then snaps
        // exactly to the start position, so the slot layout is restored.
        yield return new WaitForSeconds(1.5f);
        while (true)
        {
            MoveObj.transform.position = Vector3.Lerp(MoveObj.transform.position, curStartPos, 0.1f);                        
            if (Vector3.SqrMagnitude(MoveObj.transform.position - curStartPos) < 0.0001f)
            {
                MoveObj.transform.position = curStartPos;
                break;
            }
            yield return null;
        }       
    }

    #endregion

    #region 清空

    public GameObject GetEnableEventObj()
    {
       // Only one active EnableEvent is taken. Its object name sets GameGlobal.IsEquipCard, false
       // for "UI_Card_1_Items" and true for "UI_Card_2_Items", and any other name leaves it
       // unchanged.
       EnableEvent curEnableEvent = FindObjectOfType<EnableEvent>();       
       if (curEnableEvent.gameObject.name == "UI_Card_1_Items")
       {
           GameGlobal.IsEquipCard = false;
       }
       if (curEnableEvent.gameObject.name == "UI_Card_2_Items")
       {
           GameGlobal.IsEquipCard = true;
       }
       curEnableEvent.gameObject.SetActive(false);
       return curEnableEvent.gameObject;
    }

    public void ClearOneCard()
    {
        GameGlobal.MovePointCount = 0;
        GameGlobal.Xdelta = 0f;
        curMachineDefid = -1;

        GameGlobal.MachineAssestList.Clear();       
        GameGlobal.IsGetCarding = false;
        SelectCardItems.SetActive(true);
        GetCardBtnAgain.SetActive(false);
        BodyClickBtn.SetActive(true);
        BodyClickBtn.GetComponent<BoxCollider>().enabled = false;
        CloseSelectCard.GetComponent<BoxCollider>().enabled = false;
        // Each slot's name anchor is rebound by index to the single-card positions; a slot beyond
        // OneCardInfoPos, or one with a null entry there, keeps its previous anchor.
        int i = 0;
        foreach (var curItem in AllSelectCardItems)
        {
            if (i < OneCardInfoPos.Count && OneCardInfoPos[i] != null)
            {
                curItem.ConnectNameInfo = OneCardInfoPos[i];
            }
            curItem.Clear();
            i ++;
            // When NewPlayerTeachID is 34, CardIndex becomes 98 and the loop stops after the first
            // slot, so only that slot is cleared and given the index.
            if (Robot.Hero.playerData.NewPlayerTeachID == 34)
            {
                CardIndex = 98;
                curItem.cardIndex = 98;
                break;
            }
            curItem.cardIndex = CardIndex;
        }
    }

    public void ClearTenCard()
    {
        isMove = false;
        NameLabel.text = string.Empty;
        foreach (var curQ in QuatityList)
        {
            if (curQ == null)
            {
                continue;
            }
            curQ.SetActive(false);
        }
        curMachineDefid = -1;
        GameGlobal.Xdelta = 0f;
        GameGlobal.CardMoveCount = 0;
        GameGlobal.MachineAssestList.Clear();
        TenSelectCardItems.Clear();
        TenCardItems.Clear();
        TenCardUI.SetActive(true);
        BodyClickBtn.SetActive(true);
        TenCardConfirm.SetActive(false);
        LookAllMachineBtn.SetActive(false);
        CloseTenCard.GetComponent<BoxCollider>().enabled = false;
        BodyClickBtn.GetComponent<BoxCollider>().enabled = false;
        // Same rebinding as the single-card reset, using TenCardInfoPos; cardIndex is left
        // untouched here.
        int i = 0;
        foreach (var curItem in AllSelectCardItems)
        {
            if (i < TenCardInfoPos.Count && TenCardInfoPos[i] != null)
            {
                curItem.ConnectNameInfo = TenCardInfoPos[i];
            }
            curItem.Clear();
            i ++;
        }
    }

    #endregion

    public void LoadCardObj(bool isOneTime)
    {
        // The card scene prefab is loaded from Resources under GameGlobal.GameScene plus
        // "CardPos", placed at (30, 30, 30) and stored as GameGlobal.CurCardObj.
        GameObject curCardObj = Instantiate(Resources.Load(GameGlobal.GameScene + "CardPos")) as GameObject;
        curCardObj.transform.position = new Vector3(30f, 30f, 30f);
        GameGlobal.CurCardObj = curCardObj;
        curCardObj.name = "CardObj";
        if (isOneTime)
        {
            var OneCardObj = Common.Helper.FindChild(curCardObj, "OneCard");
            if (OneCardObj == null)
            {
                return;
            }
            OneCardObj.SetActive(true);
        }
        else
        {
            var TenCardObj = Common.Helper.FindChild(curCardObj, "TenCard");
            if (TenCardObj == null)
            {
                return;
            }
            TenCardObj.SetActive(true);
        }
        // FindObjectsOfType returns only active objects, so activating the OneCard or TenCard
        // child first decides which slots are collected. If that child is missing, the method
        // returns early and AllSelectCardItems keeps its old contents.
        SelectCardItem[] curfidings = FindObjectsOfType<SelectCardItem>();
        AllSelectCardItems.Clear();
        AllSelectCardItems.AddRange(curfidings);
    }

    #endregion

    #region 选择框运动部分

    IEnumerator SelectCardMoveStartPoint()
    {
        //隐藏掉掉10个机体信息
        foreach (var curSelectCardItem in AllSelectCardItems)
        {
            if (curSelectCardItem == null)
            {
                continue;
            }
            curSelectCardItem.GetComponent<SelectCardItem>().ConnectNameInfo.SetActive(false);
        }
        // Filling TenCardItems lets FixedUpdate scroll these slots; ClearTenCard empties the list
        // again.
        TenCardItems.AddRange(AllSelectCardItems);
        GameGlobal.CardMoveCount = 0;  
        while (true)
        {
            if (isGetTenCardAgain)
            {
                yield break;
            }
            if (!TenCardUI.activeSelf)
            {
                yield break;
            }
            // Every frame each slot is stepped toward its next connect point until
            // GameGlobal.CardMoveCount, reset to 0 above, reaches 10. The loop stops early on a
            // new ten-draw or when the UI closes.
            if (GameGlobal.CardMoveCount >= 10)
            {
                break;
            }
            foreach (var curSelectCardItem in AllSelectCardItems)
            {
                if (curSelectCardItem == null)
                {
                    continue;
                }
                curSelectCardItem.StartMoveToNextConnectPoint();
            }
            yield return null;
        }
        // The slot that ends on "SelectCardPos_1" is the featured one: its id drives the name and
        // quality display and LookMachineDetail.
        foreach (var curSelectCardItem in AllSelectCardItems)
        {
            if (curSelectCardItem == null)
            {
                continue;
            }
            if (curSelectCardItem.curConnectPoint.name == "SelectCardPos_1")
            {
                curMachineDefid = curSelectCardItem.MachineDefID;
                ShowCurrMachineInfo();
                break;
            }
        }
        // Dragging is enabled only after the rotation ends, with drag state zeroed so stale input
        // does not move the slots.
        isMove = true;
        GameGlobal.Xdelta = 0f;
        GameGlobal.MovePointCount = 0;
        GameGlobal.IsCardCouldStop = false;
        BodyClickBtn.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// 机器人从地面移动到空中（入场动画）
    /// </summary>
    /// <param name="robotpos"></param>
    /// <param name="EffectObj"></param>
    /// <param name="SelectCard"></param>
    /// <param name="MachineDefID"></param>
    public void StartMoveRobotObj(GameObject robotpos, GameObject EffectObj, GameObject SelectCard, int MachineDefID)
    {
        StartCoroutine(MoveRobotObj(robotpos, EffectObj, SelectCard, MachineDefID));
    }

    /// <summary>
    /// Resting local position of a revealed robot; ShowCardItemUI also checks against it to know
    /// when the descent is done.
    /// </summary>
    Vector3 endpos = new Vector3(0f, 1.35f, 0f);

    IEnumerator MoveRobotObj(GameObject robotpos, GameObject EffectObj, GameObject SelectCard, int MachineDefID)
    {
        // Waits 0.5 s, then each frame covers 30% of the remaining distance until it is within
        // about 0.03 units (squared 0.001), then snaps exactly.
        yield return new WaitForSeconds(0.5f);
        
        while (true)
        {
            robotpos.transform.localPosition = Vector3.Lerp(robotpos.transform.localPosition, endpos, 0.3f);
            if (Vector3.SqrMagnitude(robotpos.transform.localPosition - endpos) < 0.001f)
            {
                robotpos.transform.localPosition = endpos;
                break;
            }
            yield return null;
        }
        SelectCard.GetComponent<SelectCardItem>().UpdateNameInfo(MachineDefID);

        // The slot's first effect child is destroyed 1.5 s after landing. In single-card mode,
        // where TenCardUI is inactive, the body collider becomes clickable here.
        if (EffectObj.transform.childCount != 0)
        {
            Destroy(EffectObj.transform.GetChild(0).gameObject, 1.5f);
        }
        if (!TenCardUI.activeSelf)
        {
            BodyClickBtn.GetComponent<BoxCollider>().enabled = true;
        }
        if (robotpos != null && robotpos.GetComponentInChildren<CharacterStatus>() != null)
        {
            robotpos.GetComponentInChildren<CharacterStatus>().SetAnimation("Victory", true);
        }
    }
    #endregion

    void FixedUpdate()
    {
        if (!isMove)
        {
            return;
        }
        if (TenCardItems.Count == 0)
        {
            return;
        }
        // Each IsCardCouldStop signal uses up one pending move point; when none remain, Xdelta is
        // zeroed so the slots stop on the next check.
        if (GameGlobal.IsCardCouldStop)
        {
            GameGlobal.MovePointCount --;
            GameGlobal.IsCardCouldStop = false;
            if (GameGlobal.MovePointCount <= 0)
            {
                GameGlobal.Xdelta = 0f;
                GameGlobal.MovePointCount = 0;
            }
        }
        // Below 1 unit of Xdelta nothing moves; otherwise every slot in TenCardItems moves by the
        // clamped speed.
        if (Mathf.Abs(GameGlobal.Xdelta) < 1f)
        {
            return;
        }
        UpdateXdelta();
        foreach (var curSelectCardItem in TenCardItems)
        {
            if (curSelectCardItem == null)
            {
                continue;
            }
            curSelectCardItem.Move(GameGlobal.Xdelta);
        }
    }

    /// <summary>
    /// Keeps a nonzero drag speed at a magnitude of 60 to 80 and writes it back, so it persists
    /// until reset: -5 becomes -60, 100 becomes 80, and 70 stays 70.
    /// </summary>
    private void UpdateXdelta()
    {
        if (GameGlobal.Xdelta < 0f)
        {
            GameGlobal.Xdelta = Mathf.Clamp(GameGlobal.Xdelta, -80f, -60f);
        }
        else if (GameGlobal.Xdelta > 0f)
        {
            GameGlobal.Xdelta = Mathf.Clamp(GameGlobal.Xdelta, 60f, 80f);
        }
    }
}
