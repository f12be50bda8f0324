/*
 * Drives one row of the friend list and its buttons: opening the friend's message panel, removing
 * a friend and moving a player onto the blacklist. Each action first copies the row's name into
 * GameGlobal.FriendTalkPlayerName. It then checks the hero's MyFriendList before sending requests
 * to the server.
 */
using UnityEngine;

public class FriendItem : MonoBehaviour {
	
	public GameObject Communite;
	public GameObject DeleteBadFriend;
	public GameObject AddBadFriend;
	public GameObject DeleGoodFriend;
	public UILabel mLevel;
	public UILabel mFightValue;
	public UILabel mOnLine;
	public UILabel NameTxt;
	public GameObject SendMessage;
	/// <summary>
	/// Defaults to -1 and is never read here.
	/// </summary>
	public int FriendIndex = -1;
	[HideInInspector]
	public Common.FriendData curFriendData = new Common.FriendData();
	
	/// <summary>
	/// Finds the UI_Friend instance, shows its FriendMess panel and hands the row's name to its
	/// DoGoodFriend component.
	/// </summary>
	void  OpenFriendMess()	
	{
		GameObject FriendMess  = UICamera.FindObjectOfType<UI_Friend>().FriendMess;
		FriendMess.SetActive(true);
		FriendMess.GetComponent<DoGoodFriend>().SetName(curFriendData.name);
	}
	
	void  RemoveFriend()	
	{
		GameGlobal.FriendTalkPlayerName = curFriendData.name;
		// One delete request is sent for each list entry whose name matches, so a name missing
		// from the list sends nothing.
		if(Robot.Hero.playerData.MyFriendList.Count > 0)
		{
			for(int i = 0;i < Robot.Hero.playerData.MyFriendList.Count;i++)
			{
				if(Robot.Hero.playerData.MyFriendList[i].name == GameGlobal.FriendTalkPlayerName)
				{
					Common.PK_DelFriend_SYN Content = new Common.PK_DelFriend_SYN();
					Content.FriendName = GameGlobal.FriendTalkPlayerName;
					Global.Send(Content);
				}
			}
		}
	}
	/// <summary>
	/// Blacklists the row's player. If the name is already listed as FRIEND_BAD, it returns without
	/// sending anything. If it is listed with any other type, it sends a delete request first. In
	/// every case that gets past the loop, an add request with FRIEND_BAD follows.
	/// </summary>
	void  AddBlackFriend()
	{
		GameGlobal.FriendTalkPlayerName = curFriendData.name;
		if(Robot.Hero.playerData.MyFriendList.Count > 0)
		{
			for(int i = 0;i < Robot.Hero.playerData.MyFriendList.Count;i++)
			{
				if(Robot.Hero.playerData.MyFriendList[i].friendType == Common.FriendType.FRIEND_BAD)
				{
					if(Robot.Hero.playerData.MyFriendList[i].name == GameGlobal.FriendTalkPlayerName)
					{
						return;
					}
				}
				else
				{
					if(Robot.Hero.playerData.MyFriendList[i].name == GameGlobal.FriendTalkPlayerName)
					{
						Common.PK_DelFriend_SYN Content = new Common.PK_DelFriend_SYN();
						Content.FriendName = GameGlobal.FriendTalkPlayerName;
						Global.Send(Content);
					}
					
				}
			}
		}
		
		// Runs after the loop, so the delete for an existing non-bad entry is sent before this
		// add.
		Common.PK_AddFriend_SYN Content1 = new Common.PK_AddFriend_SYN();
		Content1.FriendName = GameGlobal.FriendTalkPlayerName;
		Content1.friendType = Common.FriendType.FRIEND_BAD;
		Global.Send(Content1);
		
		
	}
	
	/// <summary>
	/// Hides both type-specific buttons, then shows the chat button only for FRIEND_GOOD and the
	/// blacklist-removal button only for FRIEND_BAD.
	/// </summary>
	public void UpdateItem ()
	{
		Communite.SetActive(false);
		DeleteBadFriend.SetActive(false);
		NameTxt.text = curFriendData.name;
		// Power and level come from the local hero's own player data, not from curFriendData.
		mFightValue.text = "战斗力:"+Robot.Hero.playerData.GetAttackPower() ;
		mLevel.text = "LV:" + Robot.Hero.playerData.GetPlayerMachineData().Level;
		if(curFriendData.friendType == Common.FriendType.FRIEND_GOOD)
		{
			Communite.SetActive(true);
		}
		if(curFriendData.friendType == Common.FriendType.FRIEND_BAD)
		{
			DeleteBadFriend.SetActive(true);
		}
		
	}
}
