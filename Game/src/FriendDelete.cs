/*
 * Sends a delete-friend request for the friend shown by the linked FriendItem when this object is
 * clicked.
 */
using UnityEngine;

public class FriendDelete : MonoBehaviour {
	
	public FriendItem info;
	
	void OnClick()
	{
		// Sends nothing if no FriendItem is linked or its friend name is empty.
		if(null == info)
		{
			return;
		}
		if (string.Empty == info.curFriendData.name)
		{
			return;
		}
		Common.PK_DelFriend_SYN Content = new Common.PK_DelFriend_SYN();
		Content.FriendName = info.curFriendData.name;
		Global.Send(Content);
	}
}
