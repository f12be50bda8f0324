/*
 * Clicking swaps CloseUI for the OpenUI panel and fills in details for up to two skill IDs, where
 * -1 marks an unused slot. For each defined skill it sets the icon and the current description. It
 * then shows the description of the skill whose ID is one higher as the next level.
 */
using UnityEngine;
using Robot;

public class CommandSkill : MonoBehaviour 
{
    //打开的界面
	public GameObject OpenUI;
    //关闭的界面
	public GameObject CloseUI;
    //技能编号1
    public int SkillID_1 = -1;
    //技能编号2
    public int SkillID_2 = -1;
	/// <summary>
	/// Opens the skill detail panel for up to two skills, showing each skill's current description
	/// and its next-level description.
	/// </summary>
	public void OnClick()
	{
		if( SkillID_1 == -1 && SkillID_2 == -1 )
		{
            return;
		}

		// The panel opens only if at least one of the two skills is defined.
		if( !SkillParser.SkillDefInfos.ContainsKey( SkillID_1 ) && !SkillParser.SkillDefInfos.ContainsKey( SkillID_2 ) )
		{
            return;
		}

		// The panels switch before the lookups below because GameObject.Find returns only active
		// objects.
		OpenUI.SetActive( true );
		CloseUI.SetActive( false );

		//设置技能图标1 描述1
		if( SkillID_1 != -1 && SkillParser.SkillDefInfos.ContainsKey( SkillID_1 ) )
		{
			SkillDef curSkillDef = SkillParser.SkillDefInfos[SkillID_1];

			GameObject SkillImg_1 = GameObject.Find( "SkillImg_1" );
			// Each widget is found by its scene name and skipped if absent, so one missing label
			// does not stop the others from filling.
			if( SkillImg_1 )
			{
				SkillImg_1.GetComponent<UISprite>().spriteName = curSkillDef.ImageName;
			}

			GameObject curSkillLvDec_1 = GameObject.Find( "curSkillLvDec_1" );
			if( curSkillLvDec_1 )
			{
				curSkillLvDec_1.GetComponent<UILabel>().text = "当前等级:" + curSkillDef.Desc;
			}
			//设置下一等级
			int nextID = SkillID_1 + 1;
			// The next level is the ID one higher: skill 1001 shows 1002's description. If that
			// key is absent, the previous next-level text stays on screen.
			if( SkillParser.SkillDefInfos.ContainsKey( nextID ) )
			{
				SkillDef nextSkillDef = SkillParser.SkillDefInfos[nextID];

				GameObject NextSkillLvDec_1 = GameObject.Find( "NextSkillLvDec_1" );
				if( NextSkillLvDec_1 )
				{
					NextSkillLvDec_1.GetComponent<UILabel>().text = "下一级:" + nextSkillDef.Desc;
				}
			}

		}

		//设置技能图标2 描述2
		if( SkillID_2 != -1 && SkillParser.SkillDefInfos.ContainsKey( SkillID_2 ) )
		{
			SkillDef curSkillDef = SkillParser.SkillDefInfos[SkillID_2];

			GameObject SkillImg_2 = GameObject.Find( "SkillImg_2" );
			if( SkillImg_2 )
			{
				SkillImg_2.GetComponent<UISprite>().spriteName = curSkillDef.ImageName;
			}

			GameObject curSkillLvDec_2 = GameObject.Find( "curSkillLvDec_2" );
			if( curSkillLvDec_2 )
			{
				curSkillLvDec_2.GetComponent<UILabel>().text = "当前等级:" + curSkillDef.Desc;
			}
			//设置下一等级
			int nextID = SkillID_2 + 1;
			// This return only ends the method early, since this is the last block and skill 1's
			// text is already set.
			if( !SkillParser.SkillDefInfos.ContainsKey( nextID ) )
			{
				return;
			}

			SkillDef nextSkillDef = SkillParser.SkillDefInfos[nextID];

			GameObject NextSkillLvDec_2 = GameObject.Find( "NextSkillLvDec_2" );
			if( NextSkillLvDec_2 )
			{
				NextSkillLvDec_2.GetComponent<UILabel>().text = "下一级:" + nextSkillDef.Desc;
			}
		}

	}

	public void UpdateItem()
	{

	}

}
