/*
 * Edits the minimum combat power needed to join the guild: it fills the input from the guild's
 * current limit on enable, sends a parsed new value on OK, and restores the stored value on
 * Cancel.
 */
using UnityEngine;
using System.Collections;
using Robot;

public class GuildJoinCondition : MonoBehaviour {
	void OnEnable()
	{
		StartCoroutine(UpdateJoinCondition());
	}
	
	private IEnumerator UpdateJoinCondition()
	{
		GameObject  UI_JoinCondition =  GameObject.Find("JoinCondition");
		if(UI_JoinCondition == null)
		{
			// If "JoinCondition" is not found, the coroutine waits one frame and then fills the
			// input anyway.
			yield return UI_JoinCondition;
		}
		GameObject.Find("ZLCondition_Input").GetComponent<UIInput>().value = Hero.MyGuildData.JoinFightPowerLimit.ToString();
	}
	
	public void OnClickOK()
	{
		Common.PK_GuildChangeLimitPower_CMD NewData = new Common.PK_GuildChangeLimitPower_CMD();
		// Rejects an empty value and a lone "-" before int.Parse, since neither holds a digit.
		if (GameObject.Find("ZLCondition_Input").GetComponent<UIInput>().value == string.Empty||GameObject.Find("ZLCondition_Input").GetComponent<UIInput>().value=="-")
		{
			GameGlobal.Remind("格式错误，请重新输入");
			return;
		}
		// Only the parsed value is sent; MyGuildData.JoinFightPowerLimit is left as it is here.
		NewData.ChangeJoinFightPowerLimit = int.Parse(GameObject.Find("ZLCondition_Input").GetComponent<UIInput>().value);
		Global.Send(NewData);	
	}
	
	public void OnClickCancel()
	{
		// Discards the typed value by putting the stored limit back into the input.
		GameObject.Find("ZLCondition_Input").GetComponent<UIInput>().value = Hero.MyGuildData.JoinFightPowerLimit.ToString();
	}
}
