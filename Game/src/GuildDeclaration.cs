/*
 * Shows and edits the guild's declaration text: it fills the input on enable, updates a
 * character-count label as the text changes, and sends the edited text to the server or restores
 * the stored one.
 */
using UnityEngine;
using System.Collections;
using Robot;

public class GuildDeclaration : MonoBehaviour {
	/// <summary>
	/// Each time the panel is enabled, the input is refilled from Robot.Hero.MyGuildData.
	/// </summary>
	void OnEnable()
	{
		StartCoroutine(UpdateGuildDeclaration());
	}
	
	private IEnumerator UpdateGuildDeclaration()
	{
		// If "GuildDeclaration" is not found, the coroutine waits one frame and then carries on
		// with the same lookups anyway.
		GameObject  UI_GuildDeclaration =  GameObject.Find("GuildDeclaration");
		if(UI_GuildDeclaration == null)
		{
			yield return UI_GuildDeclaration;
		}
		GameObject.Find("Input_Declaration").GetComponent<UIInput>().value = Robot.Hero.MyGuildData.Declaration;
		GameObject.Find("Label_WordCount").GetComponent<UILabel>().text = "字数限制：" + Robot.Hero.MyGuildData.Declaration.Length + "/20";
	}
	
	/// <summary>
	/// Recounts characters from the input's current value, for example 12 characters gives
	/// "字数限制：12/100".
	/// </summary>
	public void OnDeclarationChange()
	{
	   GameObject.Find("Label_WordCount").GetComponent<UILabel>().text = "字数限制：" + GameObject.Find("Input_Declaration").GetComponent<UIInput>().value.Length + "/100";
	}
	
	public void OnClickOK()
	{
	   // Sends the input text as it stands, and does not change MyGuildData itself.
	   Common.PK_GuildChangeDec_CMD NewData = new Common.PK_GuildChangeDec_CMD();
	   NewData.ChangeDec = GameObject.Find("Input_Declaration").GetComponent<UIInput>().value;
       Global.Send(NewData);
	}
	
	public void OnClickCancel()
	{
		// Discards edits by copying the stored declaration back into the input.
		GameObject.Find("Input_Declaration").GetComponent<UIInput>().value = Robot.Hero.MyGuildData.Declaration;
	}
}
