/*
 * On click, records the linked friend's user id and name in GameGlobal, then opens private chat
 * with that friend.
 */
using UnityEngine;

public class FriendTalk : MonoBehaviour {
	
	public FriendItem info;
	
	void OnClick()
	{
		GameGlobal.FriendTalkUserId = info.curFriendData.userId;
		GameGlobal.FriendTalkPlayerName = info.curFriendData.name;
		// Needs the two GameGlobal fields set just above, so keep them assigned before this call.
		GameGlobal.PrivateTalk();
	}
}
