using UnityEngine;
using Common;

/// <summary>
/// The chat input box: OnSubmit sends its text to the current channel (a private message to
/// GameGlobal.FriendTalkPlayerName) and clears the box.
/// </summary>
public class MyChatInput : MonoBehaviour
{
	public void OnSubmit()
	{
		UIInput input = GetComponent<UIInput>();
		if (input == null || string.IsNullOrEmpty(input.value))
			return;
		PK_Chat pk = new PK_Chat();
		pk.item.channel = GameGlobal.MyChatChannel;
		pk.item.talker = Robot.Hero.playerData.playername;
		if (pk.item.channel == ChatChannel.Private)
			pk.item.targetPlayerName = GameGlobal.FriendTalkPlayerName;
		pk.item.text = input.value;
		Global.Send(pk);
		input.value = string.Empty;
	}
}
