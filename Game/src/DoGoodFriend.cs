/*
 * Friend list actions for the player named by name, which also becomes
 * GameGlobal.FriendTalkPlayerName.
 */
using UnityEngine;
using Robot;
using Common;

public class DoGoodFriend : MonoBehaviour
{
    public FriendData curFriendData = new FriendData();
    public string name = string.Empty;
	
	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}
    public void SetName(string str)
    {
        name = str;
    }

	/// <summary>
	/// Sends one delete request for each matching entry in MyFriendList, so a name listed twice
	/// sends two requests.
	/// </summary>
	void RemoveFriend()
	{
		GameGlobal.FriendTalkPlayerName = name;

		if (Hero.playerData.MyFriendList.Count > 0)
		{
			foreach( FriendData frienddata in Hero.playerData.MyFriendList)
			{
				if (frienddata.name == GameGlobal.FriendTalkPlayerName)
				{
                    PK_DelFriend_SYN pk = new PK_DelFriend_SYN();
                    pk.FriendName = GameGlobal.FriendTalkPlayerName;
                    Global.Send(pk, true);
				}
			}
		}
	}

	/// <summary>
	/// Stops if the name is already blacklisted. Otherwise it deletes any non-blacklist entry with
	/// that name, then sends an add request with the black friend type. The add is sent even when
	/// the name was not in the list.
	/// </summary>
	void AddBlackFriend()
	{

        GameGlobal.FriendTalkPlayerName = name;

		if (Hero.playerData.MyFriendList.Count > 0)
		{
			foreach( FriendData frienddata in Hero.playerData.MyFriendList)
			{
				if (frienddata.friendType == FriendType.BlackFriend)
				{
					if (frienddata.name == GameGlobal.FriendTalkPlayerName)
					{
						return;
					}
				}
				else
				{
					if (frienddata.name == GameGlobal.FriendTalkPlayerName)
					{
                        PK_DelFriend_SYN pk = new PK_DelFriend_SYN();
                        pk.FriendName = GameGlobal.FriendTalkPlayerName;
                        Global.Send(pk, true);
					}
				}
			}
		}

        PK_AddFriend_SYN pk1 = new PK_AddFriend_SYN();
        pk1.FriendName = GameGlobal.FriendTalkPlayerName;
        pk1.friendType = FriendType.BlackFriend;
        Global.Send(pk1, true);
	}
}
