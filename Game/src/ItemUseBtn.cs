/*
 * Any positive index opens the Room_Lab scene; index 2 also sets the compose-jump flag before
 * loading.
 */
using UnityEngine;
using Robot;

public class ItemUseBtn : MonoBehaviour 
{
	public int index;

	public void OnClick()
	{
		if(index > 0)
		{
			if(index == 2)
			{
				GameGlobal.IsJumpCompose = true;
			}
			GameGlobal.LoadLevel("Room_Lab");
		}
	}
}
