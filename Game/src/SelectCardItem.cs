/*
 * Drives one card slot in the card-draw screen. Clicking it asks UI_Card for a new draw, and once
 * selected it shows the drawn hero, fills the other slots with different heroes and can slide
 * along a chain of CardPos points. UpdateSelectCard starts two coroutines in the same frame.
 * LoadCardMachine collects three distinct ObjRandomNum values in GameGlobal.CardObjRandomNum and
 * hands them to the other slots, which load their heroes through WaitOtherTeXiaoOver.
 * WaitTeXiaoOver shows the drawn hero with effects and then calls Confirm, which clears those
 * shared collections. Move, UpdateMoveDirection and StartMoveToNextConnectPoint share
 * curConnectPoint, nextConnectPoint and moveDir, and Clear resets them to the slot's start point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Robot;

public class SelectCardItem : MonoBehaviour 
{
    void Awake()
    {
        // Records the starting world position so Clear can put the card back after it has moved.
        OldPosition = this.transform.position;
    }

    void OnClick()
    {
        // The click is ignored while a draw is in progress, when cardIndex is negative, or when
        // IsCardMoneyEnough(cardIndex, 1) returns false.
        if (GameGlobal.IsGetCarding)
        {
            return;
        }
        if (cardIndex < 0)
        {
            return;
        }

        if (GameGlobal.IsCardMoneyEnough(cardIndex, 1) == false)
        {
            return;
        }

        UI_Card curUI_Card = FindObjectOfType<UI_Card>();
		// CardIndex must be set on UI_Card before ClearOneCard and GetOneCard run.
		curUI_Card.CardIndex = cardIndex;
        curUI_Card.ClearOneCard();
        curUI_Card.GetOneCard();
    }

    private IEnumerator WaitTeXiaoOver()
    {
        UI_Card curUI_Card = FindObjectOfType<UI_Card>();
        // Reads the first entry of newCardPlayData, so that list must already hold the draw
        // result.
        switch (GameGlobal.newCardPlayData[0].curCardPlayData.CardType)
        {
            case CardPlayType.CARD_PLAY_TYPE_SPIRIT:
                break;
            case CardPlayType.CARD_PLAY_TYPE_MACHINE:
                // For a hero card, ObjRandomNum is used directly as the MachineDefID; the
                // dictionary indexer throws if no such definition exists.
                MachineDef curMachineDef = MachineParser.MachineDefInfos[GameGlobal.newCardPlayData[0].curCardPlayData.ObjRandomNum];
                RobotPos.SetActive(true);
                // Places the model holder at local position (0, 12, 0) before the hero is loaded
                // into it.
                RobotPos.transform.localPosition = new Vector3(0, 12, 0);
                GameGlobal.LoadConnectMachine(-1, curMachineDef.DefID, RobotPos);
				GameGlobal.AddCardEffect(curTeXiao);
				curUI_Card.StartMoveRobotObj(RobotPos, curTeXiao, this.gameObject, curMachineDef.DefID);
                // Waits 0.4 seconds after loading and starting the move before the loaded child is
                // read through GetChild(0).
                yield return new WaitForSeconds(0.4f);
                GameObject curRole = RobotPos.transform.GetChild(0).gameObject;
                curUI_Card.curMachineDefid = curMachineDef.DefID;
                break;
            case CardPlayType.CARD_PLAY_TYPE_RUNE:
            case CardPlayType.CARD_PLAY_TYPE_NUM:
            case CardPlayType.CARD_PLAY_TYPE_ITEM:
            default:
                break;
        }

        // Of all slots found, only this instance matches, so this enables the RotationObj on this
        // slot's own RobotPos.
        SelectCardItem[] SelectCardItems = FindObjectsOfType<SelectCardItem>();
        foreach (SelectCardItem card in SelectCardItems)
        {
            if (card == this)
            {
                RobotPos.GetComponent<RotationObj>().enabled = true;
            }
        }

        // Reached for every card type, including those that show nothing, so the shared draw lists
        // are cleared at the end.
        Confirm();
    }

    private IEnumerator WaitOtherTeXiaoOver()
    {
        switch (GameGlobal.newCardPlayData[0].curCardPlayData.CardType)
        {
            case CardPlayType.CARD_PLAY_TYPE_SPIRIT:
                break;
            case CardPlayType.CARD_PLAY_TYPE_MACHINE:
                // Other slots take their hero from OtherCardRandomNum, assigned by
                // LoadCardMachine, but the card type is still read from the selected draw's entry.
                MachineDef curMachineDef = MachineParser.MachineDefInfos[OtherCardRandomNum];
                RobotPos.SetActive(true);
                // Rotation is switched off here, while the selected slot's WaitTeXiaoOver switches
                // it on.
                RobotPos.GetComponent<RotationObj>().enabled = false;
                GameGlobal.LoadConnectMachine(-1, curMachineDef.DefID, RobotPos);
                // Waits 0.1 seconds for the model to load before its CharacterStatus plays the
                // Failure animation.
                yield return new WaitForSeconds(0.1f);
                GameObject curRole = RobotPos.transform.GetChild(0).gameObject;
                if (curRole != null)
                {
                    curRole.GetComponent<CharacterStatus>().SetAnimation("Failure",true);
                }
                break;
            case CardPlayType.CARD_PLAY_TYPE_RUNE:
                break;
            case CardPlayType.CARD_PLAY_TYPE_NUM:
                break;
            case CardPlayType.CARD_PLAY_TYPE_ITEM:
                break;
            default:
                break;
        }
        // UI_Card is refreshed whatever card type was shown.
        FindObjectOfType<UI_Card>().UpdateOneCardAgain();
        yield return null;
    }

    public void Confirm()
    {
        FindObjectOfType<UI_Card>().UpdateOneCardAgain();
        GameGlobal.CardObjRandomNum.Clear();
        GameGlobal.CardMachineDictionary.Clear();
    }

    private IEnumerator LoadCardMachine()
    {
        UI_Card curUI_Card = FindObjectOfType<UI_Card>();
        // Draws with GetCardPlayData(cardIndex) until CardObjRandomNum holds three distinct
        // values, trying up to ten draws per frame and yielding between batches. Duplicates are
        // dropped; for example, draws 5, 5, 8, 2 give [5, 8, 2] after the fourth draw. The inner
        // break only leaves the for loop, and isSucess leaves the while loop.
        CardPlayData curCardPlayData = new CardPlayData();
        bool isSucess = false;
        while (true)
        {
            for (int i = 0; i < 10; i++)
            {
                curCardPlayData = CardPlayParser.GetCardPlayData(cardIndex);
                if (!GameGlobal.CardObjRandomNum.Contains(curCardPlayData.ObjRandomNum))
                {
                    GameGlobal.CardObjRandomNum.Add(curCardPlayData.ObjRandomNum);
                    if (GameGlobal.CardObjRandomNum.Count == 3)
                    {
                        isSucess = true;
                        break;
                    }
                }
            }
            if (isSucess)
            {
                break;
            }
            yield return null;
        }

        // Hands the collected values out in list order to every other SelectCardItem found,
        // skipping this one. The list must hold at least as many values as there are other slots.
        int index = 0;
        SelectCardItem[] SelectCardItems = FindObjectsOfType<SelectCardItem>();
        foreach (SelectCardItem card in SelectCardItems)
        {
            if (card == this)
            {
                continue;
            }
            card.OtherCardRandomNum = GameGlobal.CardObjRandomNum[index];
            card.UpdateOtherCardItem();
            index++;
        }
    }

    public void UpdateMachineInfo()
    {
        // An unknown MachineDefID leaves MachineName unchanged.
        if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
        {
            return;
        }
        MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];
        MachineName = curMachineDef.MachineName;
    }

    public void Clear()
    {
        // Resets identity, movement and effects. RobotPos and curTeXiao must be assigned, while
        // ConnectNameInfo may be null.
        MachineIndex = -1;
        MachineDefID = -1;
        MachineName = string.Empty;
        isNear = false;

        Common.Helper.DestroyChildren(RobotPos);
        RobotPos.SetActive(false);

        Common.Helper.DestroyChildren(curTeXiao);
		if(ConnectNameInfo != null)
		{
			ConnectNameInfo.SetActive(false);
		}

        this.transform.position = OldPosition;

        // The start point is found by the name SelectCardPos_ plus ConnectStartPointIndex. Current
        // and next point start equal, so the card begins at rest; if no object has that name both
        // are null and Move returns at once.
        curConnectPoint = GameObject.Find("SelectCardPos_" + ConnectStartPointIndex);
        nextConnectPoint = curConnectPoint;
    }
	
    public void UpdateNameInfo(int MachineDefID)
    {
		// ConnectNameInfo must be assigned here, unlike in Clear, which tolerates null.
		ConnectNameInfo.SetActive(true);
		ConnectNameInfo.GetComponent<CardInfoPos>().NamePos = NamePos;
		ConnectNameInfo.GetComponent<CardInfoPos>().MachineDefID = MachineDefID;
		ConnectNameInfo.GetComponent<CardInfoPos>().UpdateInfo();
    }

    public void UpdateSelectCard()
    {
        // Only a slot flagged isSelect starts the two draw coroutines.
        if (!isSelect)
        {
            return;
        }
        StartCoroutine(LoadCardMachine());
        StartCoroutine(WaitTeXiaoOver());
    }

    public void UpdateOtherCardItem()
    {
        if (cardIndex < 0)
        {
            return;
        }

        // When NewPlayerTeachID is 26, cardIndex is forced to 1 before the coroutine starts.
        if (Hero.playerData.NewPlayerTeachID == 26)
        {
            cardIndex = 1;
        }
        StartCoroutine(WaitOtherTeXiaoOver());
    }

    public void StartMoveToNextConnectPoint()
    {
        if (isNear)
        {
            return;
        }
        // Lerping by 5 * deltaTime covers a fixed share of the remaining gap each frame, so the
        // card eases in; at 60 fps that is about 8% of the gap per frame.
        this.transform.position = Vector3.Lerp(this.transform.position, nextConnectPoint.transform.position, (float)5 * Time.deltaTime);

        // Within 0.01 units (squared distance below 0.0001) the card snaps onto the point, adds
        // one to CardMoveCount and sets isNear, so later calls do nothing until Clear resets it.
        if (Vector3.SqrMagnitude(this.transform.position - nextConnectPoint.transform.position) < 0.0001f)
        {
            this.transform.position = nextConnectPoint.transform.position;
            curConnectPoint = nextConnectPoint;
            GameGlobal.CardMoveCount++;
            isNear = true;
        }
    }

    public void Move(float dir)
    {
        // Move needs a current point. If nextConnectPoint is null after UpdateMoveDirection, there
        // is no neighbour that way and the card stays put.
        if (curConnectPoint == null)
        {
            return;
        }

        UpdateMoveDirection(dir);

        if (nextConnectPoint == null)
        {
            return;
        }

        // Step length is deltaTime * |moveDir| * 0.1 along the unit MoveDirection; for example,
        // dir 20 at deltaTime 0.02 gives 0.04 units.
        MovePath = MoveDirection * 1f * Time.deltaTime * (Mathf.Abs(moveDir) * 0.1f);

        moveDistance = Vector3.Distance(MovePath, Vector3.zero);
        curDistacne = Vector3.Distance(transform.position, nextConnectPoint.transform.position);
        // If the step reaches or passes the next point, the card lands on it, picks the following
        // point in the same direction and carries the leftover past it. For example, a step of
        // 0.05 with a gap of 0.03 moves 0.02 along the new segment, so speed does not drop at
        // joints.
        if (moveDistance >= curDistacne)
        {
            transform.position = nextConnectPoint.transform.position;
            curConnectPoint = nextConnectPoint;

            UpdateMoveDirection(moveDir);

            transform.position += (moveDistance - curDistacne) * MoveDirection;
            // Landing on the point named SelectCardPos_1 lets the card stop and shows this slot's
            // hero in UI_Card.
            if (curConnectPoint.name == "SelectCardPos_1")
            {
                GameGlobal.IsCardCouldStop = true;
                FindObjectOfType<UI_Card>().curMachineDefid = MachineDefID;
                FindObjectOfType<UI_Card>().ShowCurrMachineInfo();
            }
        }
        else
        {
            transform.position += MovePath;
        }
    }

    void UpdateMoveDirection(float dir)
    {
        // Picks nextConnectPoint from the previous direction (moveDir) and the new one (dir). From
        // rest, a positive dir heads to ZhengPoint and a negative one to FanPoint. Keeping the
        // same sign advances to the following point, and reversing swaps current and next so the
        // card heads back. A dir of 0 while moving keeps the current target.
        if (moveDir == 0)
        {
            if (dir == 0)
            {
                nextConnectPoint = curConnectPoint;
            }
            else if (dir > 0)
            {
                nextConnectPoint = curConnectPoint.GetComponent<CardPos>().ZhengPoint;
            }
            else if (dir < 0)
            {
                nextConnectPoint = curConnectPoint.GetComponent<CardPos>().FanPoint;
            }
        }
        else if (moveDir > 0)
        {
            if (dir == 0)
            {
            }
            else if (dir > 0)
            {
                nextConnectPoint = curConnectPoint.GetComponent<CardPos>().ZhengPoint;
            }
            else if (dir < 0)
            {
                // Swapping keeps the card on the same segment with its ends exchanged.
                linshiConnectPoint = nextConnectPoint;
                nextConnectPoint = curConnectPoint;
                curConnectPoint = linshiConnectPoint;
            }
        }
        else if (moveDir < 0)
        {
            if (dir == 0)
            {
            }
            else if (dir > 0)
            {
                linshiConnectPoint = nextConnectPoint;
                nextConnectPoint = curConnectPoint;
                curConnectPoint = linshiConnectPoint;
            }
            else if (dir < 0)
            {
                nextConnectPoint = curConnectPoint.GetComponent<CardPos>().FanPoint;
            }
        }

        // MoveDirection is the unit vector from the current point to the next; when both are the
        // same point it stays zero after Normalize.
        MoveDirection = nextConnectPoint.transform.position - curConnectPoint.transform.position;
        MoveDirection.Normalize();

        // Stored last, so the branches above compare against the previous call's direction.
        moveDir = dir;
    }

	public GameObject ImageSmall;
	public GameObject ImageBig;
	public GameObject ImageSmallIcon;
	public GameObject ImageForward;

	public GameObject RoleBackGround;
	public GameObject TeXiaoSprite;
	public UILabel NameLabel;
	public GameObject ConfirmBtn;

	public GameObject TeXiaoPos;
	public GameObject RobotPos;
	public GameObject NamePos;

	public GameObject curTeXiao;
	public GameObject ConnectNameInfo;
	public GameObject ConnectStartPoint;

	public GameObject curConnectPoint;
	public GameObject nextConnectPoint;
	/// <summary>
	/// Scratch slot used only while swapping the current and next points.
	/// </summary>
	public GameObject linshiConnectPoint;
	public int ConnectStartPointIndex;

	public List<GameObject> NextConnectPointList = new List<GameObject>();

	public int MachineIndex = -1;
	public int MachineDefID = -1;
	public string MachineName = string.Empty;

	/// <summary>
	/// Hero DefID shown by a non-selected slot, assigned by the selected slot's LoadCardMachine.
	/// </summary>
	public int OtherCardRandomNum;

	public Vector3 MoveDirection = Vector3.zero;
	public Vector3 OldPosition = Vector3.zero;
	public Vector3 MovePath = Vector3.zero;
	
	/// <summary>
	/// Signed input from the last UpdateMoveDirection; its sign gives the travel direction along
	/// the chain, and its size scales the step in Move.
	/// </summary>
	public float moveDir;
	public float moveDistance;
	public float curDistacne;
	
	public bool isSelect;
	/// <summary>
	/// Set when StartMoveToNextConnectPoint arrives, and blocks further easing until Clear resets
	/// it.
	/// </summary>
	public bool isNear;
	public bool isMove;

	/// <summary>
	/// A negative value means no card, which OnClick and UpdateOtherCardItem reject.
	/// </summary>
	public int cardIndex = -1;
}
