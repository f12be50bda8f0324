/*
 * Fills one row of the guild list from a GuildShowData and sends a join request for that guild
 * when its join button is pressed.
 */
using UnityEngine;

public class GuildListItem : MonoBehaviour {

	public GameObject GuildName;
	public GameObject GuildLevel;
	/// <summary>
	/// GuildRank and LeaderLevel are declared here, but UpdateItem writes no text to GuildRank.
	/// </summary>
	public GameObject GuildRank;
	public GameObject LeaderName;
	public GameObject LeaderLevel;
	public GameObject MemberCount;
	public GameObject TotalZhanLi; 
	public GameObject NeedZhanLi;
	public GameObject GuildDeclaration;
	public GameObject GuildImg;
	public Common.GuildShowData curGuildData;

	void Start () {

	}

	public void UpdateItem()
	{
		// With no data assigned, the row keeps whatever its labels showed before.
		if(null == curGuildData)
		{
			return;
		}
		GuildName.GetComponent<UILabel>().text = curGuildData.Name;
		GuildLevel.GetComponent<UILabel>().text = "Lv." + curGuildData.Level;
		LeaderName.GetComponent<UILabel>().text = "会长：" + curGuildData.MasterName;
		LeaderLevel.GetComponent<UILabel>().text = "Lv." + curGuildData.MasterLevel;
		TotalZhanLi.GetComponent<UILabel>().text = "公会总战力：" + curGuildData.AllAttackPower;
		// Shows membership as current over maximum, for example 18 and 30 give "会员数量：18/30".
		MemberCount.GetComponent<UILabel>().text = "会员数量：" + curGuildData.CurMemberNum + "/" + curGuildData.MaxMemberNum;
		NeedZhanLi.GetComponent<UILabel>().text = "战力需求：" + curGuildData.JoinFightPowerLimit;
		GuildDeclaration.GetComponent<UILabel>().text = curGuildData.Declaration;
		// The leader icon is set only when the master's machine definition exists; otherwise every
		// label is updated but the old icon stays.
		if (!Robot.MachineParser.MachineDefInfos.ContainsKey(curGuildData.MasterMachineDefID))
		{
		   return;
		}
		Robot.MachineDef machineDef =  Robot.MachineParser.MachineDefInfos[curGuildData.MasterMachineDefID];
		GameGlobal.SetItemIcon(GuildImg,machineDef.ImageName);
	}
	
	public void OnClickJoinGuild()
	{
		if(null == curGuildData)
		{
			return;
		}
		Common.PK_GuildJoinMember_CMD Content = new Common.PK_GuildJoinMember_CMD();
		// Sends the guild's _id, not its name.
		Content.JoinGuildID = curGuildData._id;
		Global.Send(Content);
	}
 
}
