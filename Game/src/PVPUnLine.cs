/*
 * On click, sends an offline PVP request naming the player shown on the bound friend item.
 */
using UnityEngine;

public class PVPUnLine : MonoBehaviour 
{
    public FriendItem curFriendItem;

    public void OnClick()
    {
        Robot.PK_PVP_UnLine_SYN send = new Robot.PK_PVP_UnLine_SYN();
        send.OtherPlayerName = curFriendItem.NameTxt.text;
        Global.Send(send, true);
    }
}
