/*
 * Shows one candidate player in the friend-center list and sends add-friend or blacklist requests
 * for that player. ChangName fills the labels from a FriendCenterData and resets the add button,
 * so a reused list item starts with a clickable button. AddGoodFriend then locks that button and
 * records this item globally. The UpdateBoxCollider coroutine re-enables the button one frame
 * after it starts.
 */
using UnityEngine;
using System.Collections;

public class FriendCenterItem : MonoBehaviour {
	public UILabel LevelTxt;
	public UILabel NameTxt;
	public UILabel FightValue;
	/// <summary>
	/// Kept hidden in the Inspector; UpdateItem renders this data, so assign it before calling
	/// UpdateItem.
	/// </summary>
	[HideInInspector]
	public Common.FriendCenterData curFriendCenterData = new Common.FriendCenterData();
	/// <summary>
	/// Copied into GameGlobal.isSearchFriend when an add request is sent from this item.
	/// </summary>
	public bool isSearchItem = false;
	public GameObject AddBtn;
	public void UpdateItem ()
	{
		ChangName(curFriendCenterData);
	}
	
	/// <summary>
	/// Stores this item in GameGlobal before sending, and takes the player name from the label
	/// rather than from curFriendCenterData.
	/// </summary>
	void  AddGoodFriend()	
	{
		GameGlobal.isSearchFriend = isSearchItem;
		GameGlobal.curFriendItemObj = this.gameObject;
		Common.PK_AddFriend_SYN Content = new Common.PK_AddFriend_SYN();
		Content.FriendName = NameTxt.text;
		Content.friendType = Common.FriendType.FRIEND_GOOD;
		Global.Send(Content);
		// Turning off the collider and showing the "Black" overlay stops a second request until
		// ChangName or UpdateBoxCollider re-enables the button.
		AddBtn.GetComponent<BoxCollider>().enabled = false;
		AddBtn.transform.FindChild("Black").gameObject.SetActive(true);
	}
	/// <summary>
	/// Sends the same add request with FRIEND_BAD, but leaves the button and the global state
	/// unchanged.
	/// </summary>
	void  AddBlackFriend()
	{
		Common.PK_AddFriend_SYN Content = new Common.PK_AddFriend_SYN();
		Content.FriendName = NameTxt.text;
		Content.friendType = Common.FriendType.FRIEND_BAD;
		Global.Send(Content);
	}
	
	public void ChangName(Common.FriendCenterData data)
	{
		// Undoes the lock set by AddGoodFriend, because the same item can be reused for another
		// player.
		AddBtn.GetComponent<BoxCollider>().enabled = true;
		AddBtn.transform.FindChild("Black").gameObject.SetActive(false);
		AddBtn.GetComponent<UIButton>().tweenTarget.GetComponent<UITexture>().color = Color.white;
		NameTxt.text = data.playername;
		FightValue.text = "战斗力:"+data.AttackPower;
		LevelTxt.text = "LV:"+data.level;
		
	}
	
	
	/// <summary>
	/// Re-enables the button collider one frame after the coroutine starts, without hiding the
	/// "Black" overlay.
	/// </summary>
	public IEnumerator UpdateBoxCollider()
	{
		yield return null;
		AddBtn.GetComponent<BoxCollider>().enabled = true;
	}
	
}
