/*
 * Shows one guild member row from MemberData and decides which management buttons the local player
 * may use. UpdateItem compares the local player's own guild record with the row's member. Each
 * click handler stores the target's user id in GameGlobal, plus the new rank for promotion or
 * demotion, and then opens a confirmation dialog that names the member, leaving the actual request
 * to that dialog.
 */
using UnityEngine;
using Robot;
using Common;

public class MemberListItem : MonoBehaviour
{
    public GameObject MemberName;
    public GameObject MemberLevel;
    public GameObject HeadIcon;
    public GameObject Position;
    public GameObject AttackPower;
    public GameObject RankId;
    public GameObject ContributeValue;
    public GameObject OnlineState;

    public GameObject KickButton;
    public GameObject PositionUpBtn;
    public GameObject PositionDownBtn;

    public GuildMemberData MemberData;

    // Use this for initialization
    void Start()
    {
        
    }

    public void UpdateItem()
    {
        if (MemberData == null)
        {
            return;
        }
        
        MemberName.GetComponent<UILabel>().text = MemberData.Name;
        MemberLevel.GetComponent<UILabel>().text = "Lv." + MemberData.Level.ToString();
        AttackPower.GetComponent<UILabel>().text = "战力值：" + MemberData.AttackPower.ToString();
        Position.GetComponent<UILabel>().text = MemberData.GetMemberTypeName();
        ContributeValue.GetComponent<UILabel>().text = "个人贡献值：" + MemberData.Exp.ToString();

        MachineDef machineDef = MachineParser.MachineDefInfos[MemberData.MachineDefID];
        
		HeadIcon.GetComponent<UISprite>().spriteName = machineDef.ImageName;
		
        // If the local player has no guild record, the buttons keep whatever visibility they had
        // before.
        GuildMemberData memberData = Hero.MyGuildData.GetMember(Hero.playerData._id);
        if (memberData == null)
        {
            return;
        }
        // Only the master gets rank buttons: an elder row offers demotion, a member row offers
        // promotion, and any other rank, including the master's own row, shows neither.
        if (memberData.memberType == GuildMemberType.Master)
        {
            if (MemberData.memberType == GuildMemberType.elder)
            {
                PositionDownBtn.SetActive(true);
                PositionUpBtn.SetActive(false);
            }
            else if (MemberData.memberType == GuildMemberType.member)
            {
                PositionDownBtn.SetActive(false);
                PositionUpBtn.SetActive(true);
            }
            else
            {
                PositionDownBtn.SetActive(false);
                PositionUpBtn.SetActive(false);
            }
        }
        else
        {
            PositionDownBtn.SetActive(false);
            PositionUpBtn.SetActive(false);
        }
        // Kicking is offered when the viewer is not a plain member and the viewer's
        // GuildMemberType value is below the row member's, so equal ranks never see it and the
        // viewer's own row never shows it.
        if (memberData.memberType != GuildMemberType.member && memberData.memberType < MemberData.memberType)
        {
            KickButton.SetActive(true);
        }
        else
        {
            KickButton.SetActive(false);
        }
    }

    public void OnClickKick()
    {
        if (MemberData == null)
        {
            return;
        }
        GameGlobal.OperateMemberUserId = MemberData.UserID;
        GameGlobal.UpdateConfirm("确认将" + MemberData.Name + "踢出公会？", UI_Confirm.KickGuildMember);
    }

    public void OnClickPositionUp()
    {
        if (MemberData == null)
        {
            return;
        }
        GameGlobal.OperateMemberUserId = MemberData.UserID;
        // The target rank waits in GameGlobal until the confirmation runs, and a demotion click
        // overwrites it with member.
        GameGlobal.ChangeMemberType = GuildMemberType.elder;
        GameGlobal.UpdateConfirm("确认提升" + MemberData.Name + "为公会长老？", UI_Confirm.GuildChangePosition);
    }

    public void OnClickPositionDown()
    {
        if (MemberData == null)
        {
            return;
        }
        GameGlobal.OperateMemberUserId = MemberData.UserID;
        GameGlobal.ChangeMemberType = GuildMemberType.member;
        GameGlobal.UpdateConfirm("确认将" + MemberData.Name + "降职为公会会员？", UI_Confirm.GuildChangePosition);
    }
}
