/*
 * Each frame sets the bar fill to the attacking object's MP over 100, so 45 MP fills 0.45.
 */
using UnityEngine;

public class MpBarUpdate : MonoBehaviour 
{
	public UISprite Mp_Bar;
	
	void Update()
	{
		if(Mp_Bar == null)
		{
			return ;	
		}
		if(GameGlobal.AttackObj == null)
		{
			return ;
		}
		CharacterStatus cs = GameGlobal.AttackObj.GetComponent<CharacterStatus>();
		
        Mp_Bar.GetComponent<UISprite>().fillAmount = cs.MP / 100.0f;
	}
}
