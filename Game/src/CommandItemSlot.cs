/*
 * Slot in the machine command list. UpdateItem fills the slot's own widgets (portrait, name,
 * level, exp bar, two skill icons) from the player's machine data and the definition tables.
 * UpdateCommandExp refreshes only the exp bar and level. OnClick writes full stats, skill icons
 * and prev/next arrow sprites into shared detail widgets found by name. Each path looks the
 * machine up in Hero.playerData.MachineDataList by MachineIndex and stops quietly if it is
 * missing. OnClick and UpdateItem also load the machine into "RobotPos" via
 * GameGlobal.LoadMachine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Robot;

public class CommandItemSlot : MonoBehaviour 
{
    //机体名称
	public GameObject MachineNa;
    //机体等级
	public UILabel LevelLabel;
    //体力值
	public UILabel VITLabel;
    //经验条
	public UISprite ExpSprite;
    //机体头像
	public UISprite CommandImg;
    //机体名
	public UILabel CommandTitle;
    //等级和功勋值
	public UILabel CommandLevelAndPower;
    //机体等级
    public UILabel Level;
    //体力值
    public UILabel VIT;
    //图片路径
    public UISprite VitSprite;
    //机体技能3
    public GameObject Skill_3;
    //机体技能3 ICON
    public GameObject Skill_3Sprite;
    //机体技能4 ICON
    public GameObject Skill_4Sprite;
    //机体技能4 NAME
    public GameObject Skill_4;
    //机体技能3名称
    public GameObject Skill_3Label;
    //机体技能4名称
    public GameObject Skill_4Label;
    //经验点索引
	private int Exp;

    //机体索引
	public int MachineIndex = -1;
    //机体计算索引
	public int CommandIndex = -1;

	public void OnClick()
	{
		// Before anything else, the click resets added points, clears the change flag and replaces
		// this slot's MachineIndex with GameGlobal.SelectMachineIndex. The slot therefore shows
		// the globally selected machine, and later UpdateItem calls use that index too.
		GameGlobal.ResetAddPoint ();
        //重置换体标记
        GameGlobal.isChangeMachineAgain = false;

		//选中该机体
		MachineIndex = GameGlobal.SelectMachineIndex;
        //获取机体
        Robot.MachineData machineData = Robot.GlobalFunc.GetMachineData(Robot.Hero.playerData.MachineDataList, MachineIndex);

        // Missing data or definition ends the click with the detail panel unchanged, though the
        // resets above have already happened.
        if (machineData == null)
		{
			return;
		}

        if (!MachineParser.MachineDefInfos.ContainsKey(machineData.MachineDefID))
			return;

        MachineDef curMachineDef = MachineParser.MachineDefInfos[machineData.MachineDefID];

        if (null == curMachineDef)
            return;
		//选中技能的机体ID
        GameGlobal.SelectMachineID_Skill = MachineIndex;

        if (null == machineData)
            return;

        string MachineName = "无";
        MachineName = machineData.name;

        //播放机体变换动作
        GameGlobal.TweenPositionChange();

        // Without the UI_CommandDetail object nothing is written, but the tween above has already
        // started.
        GameObject go = GameObject.Find("UI_CommandDetail");

        if (null == go)
            return;


        //设置机体图片
		CommandImg.spriteName = curMachineDef.ImageName;

        //设置机体名称
		GameObject CommandNameObj = GameObject.Find("CommandName");
		CommandNameObj.GetComponent<UILabel>().text = machineData.GetName();

        //设置机体品牌
		GameObject MachineNameObj = GameObject.Find("MachineName");
        MachineNameObj.GetComponent<UILabel>().text = "机体:" + MachineName;

        GameObject CommandImgObj = GameObject.Find("CommandImg");
        CommandImgObj.GetComponent<UISprite>().spriteName = CommandImg.spriteName;

        //设置生命
        GameObject LifeObj = GameObject.Find("LifeLabel");
        // Each stat line shows the base value plus the matching GameGlobal bonus, then the
        // MachineDef growth. For example, Life 120 with AddLifeNum 5 shows 125. The bracketed hex
        // codes are NGUI label colours.
        LifeObj.GetComponent<UILabel>().text = "[F7F4A5]生命:[8BF57D]"
            + (machineData.Life + GameGlobal.AddLifeNum) + "[F7F4A5]    成长:[8BF57D]" + curMachineDef.Life_Add;

        //设置物防
        GameObject StrLabelObj = GameObject.Find("StrLabel");
        StrLabelObj.GetComponent<UILabel>().text = "[F7F4A5]物防:[8BF57D]" + (machineData.Def + GameGlobal.AddDefNum)
            + "[F7F4A5]    成长:[8BF57D]" + curMachineDef.Def_Add;

        //设置法防
        GameObject AgiLabelObj = GameObject.Find("AgiLabel");
        AgiLabelObj.GetComponent<UILabel>().text = "[F7F4A5]法防:[8BF57D]"
            + (machineData.DefMagic + GameGlobal.AddDefMagicNum) + "[F7F4A5]    成长:[8BF57D]" + curMachineDef.DefMagic_Add;
        //设置先制
        GameObject FirstLabelObj = GameObject.Find("FirstLabel");
        FirstLabelObj.GetComponent<UILabel>().text = "[F7F4A5]先制:[8BF57D]" + (machineData.Speed + GameGlobal.AddSpeedNum)
            + "[F7F4A5]    成长:[8BF57D]" + curMachineDef.Speed_Add;

        //设置攻击
        GameObject FightBackLabelObj = GameObject.Find("FightBackLabel");
        FightBackLabelObj.GetComponent<UILabel>().text = "[F7F4A5]攻击:[8BF57D]"
            + (machineData.Attack + GameGlobal.AddAttackNum) + "[F7F4A5]    成长:[8BF57D]" + curMachineDef.Attack_Add;

       






		//选中技能的机体ID
        GameGlobal.SelectMachineID_Skill = MachineIndex; 

        //设置技能图标
        GameObject CommandSkill_1 = GameObject.Find("Skill_1");

        // Both skill icons need InitSkillID[0] and [1] present in SkillDefInfos; this path indexes
        // without the ContainsKey checks UpdateItem uses.
        SkillDef Skill_1_Def = SkillParser.SkillDefInfos[curMachineDef.InitSkillID[0]];

		CommandSkill_1.GetComponent<UISprite>().spriteName = Skill_1_Def.ImageName.ToString();

        GameObject CommandSkill_2 = GameObject.Find("Skill_2");
        SkillDef Skill_2_Def = SkillParser.SkillDefInfos[curMachineDef.InitSkillID[1]];
		CommandSkill_2.GetComponent<UISprite>().spriteName = Skill_2_Def.ImageName.ToString();



        // Requires an ExpDefInfos entry for the machine's level.
        Common.ExpDef MachineExpDef = Common.ExpParser.ExpDefInfos[machineData.Level];





        //根据机体信息显示 加载特效
        GameGlobal.LoadMachine(MachineIndex, true, "RobotPos");

        //获取上一个机体 下一个机体  表现
        GameObject LastBtn = GameObject.Find("Button_Last").transform.FindChild("Background").gameObject;
        GameObject NextBtn = GameObject.Find("Button_Next").transform.FindChild("Background").gameObject;
        // Collects the non-negative keys of CommandMachineDict in enumeration order; the first one
        // counts as the start of the list.
        List<int> curMachineIndexs = new List<int>();
        foreach (int Key in GameGlobal.CommandMachineDict.Keys)
        {
            if (Key < 0)
                continue;

            curMachineIndexs.Add(Key);
        }
        //切换上一个机体
        bool IsShowLastOrder = false;

        // The previous arrow gets "jiantou2 D" when there are no such keys or the selection equals
        // the first key (keys 0,2,5 with selection 0); otherwise it gets "jiantou2".
        if (curMachineIndexs.Count <= 0)
            IsShowLastOrder = true;
        else if (GameGlobal.SelectMachineID_Skill == curMachineIndexs[0])
        {
            IsShowLastOrder = true;
        }

        // IsShowNextOrder is fixed at true, so the next arrow is always set to "jiantou2 D".
        bool IsShowNextOrder = true;

        if (IsShowLastOrder)
        {
            LastBtn.GetComponent<UISprite>().spriteName = "jiantou2 D";
        }
        else
        {
            LastBtn.GetComponent<UISprite>().spriteName = "jiantou2";
        }
        if (IsShowNextOrder)
        {
            NextBtn.GetComponent<UISprite>().spriteName = "jiantou2 D";
        }
        else
        {
            NextBtn.GetComponent<UISprite>().spriteName = "jiantou2";
        }



    }

	public void UpdateItem()
	{
        // The name label is hidden first so it stays hidden when the data or definition lookup
        // fails.
        MachineNa.SetActive( false );

        //获取机体数据
        Robot.MachineData machineData = Robot.GlobalFunc.GetMachineData(Robot.Hero.playerData.MachineDataList, MachineIndex);

        if (machineData == null)
        {
            return;
        }

        if (!MachineParser.MachineDefInfos.ContainsKey(machineData.MachineDefID))
            return;

        MachineDef curMachineDef = MachineParser.MachineDefInfos[machineData.MachineDefID];

        //设置机体图片
        CommandImg.spriteName = curMachineDef.ImageName;
        string str = string.Empty;
        //零件名
        str = "                         " + curMachineDef.MachineName;
        MachineNa.SetActive(true);
        MachineNa.GetComponent<UILabel>().text = machineData.name;




        Common.ExpDef MachineExpDef = Common.ExpParser.ExpDefInfos[machineData.Level];
        Level.text = machineData.Level.ToString();
        // Shows exp as current/max for the level, e.g. 30/120, and the bar below fills to 30/120 =
        // 0.25.
        LevelLabel.text = machineData.Exp + "/" + MachineExpDef.maxExp;
    


        //经验
        ExpSprite.fillAmount = (float)machineData.Exp / (float)MachineExpDef.maxExp;

        //设置机体名称
		CommandTitle.text = "[FFD8AA]" + machineData.GetName();



        //根据机体信息显示 加载特效
        GameGlobal.LoadMachine(MachineIndex, true, "RobotPos");

        // Skill icons go to Skill_3 and Skill_4. A missing first skill returns before the second
        // is checked, leaving both icons unchanged.
        if (!SkillParser.SkillDefInfos.ContainsKey(curMachineDef.InitSkillID[0]))
		   return;
        //设置技能图标
        SkillDef Skill_1_Def = SkillParser.SkillDefInfos[curMachineDef.InitSkillID[0]];
        Skill_3.GetComponent<UISprite>().spriteName = Skill_1_Def.ImageName.ToString();
		
        if (!SkillParser.SkillDefInfos.ContainsKey(curMachineDef.InitSkillID[1]))
            return;
        SkillDef Skill_2_Def = SkillParser.SkillDefInfos[curMachineDef.InitSkillID[1]];
        Skill_4.GetComponent<UISprite>().spriteName = Skill_2_Def.ImageName.ToString();


    }

	public void UpdateCommandExp()
	{
		//重新获取机体数据
        Robot.MachineData machineData = Robot.GlobalFunc.GetMachineData(Robot.Hero.playerData.MachineDataList, MachineIndex);

        if (machineData == null)
		{
			return;
		}

        // Only the exp fill and level text are refreshed; portrait, name and skills are left
        // alone.
        Common.ExpDef MachineExpDef = Common.ExpParser.ExpDefInfos[machineData.Level];

        float newExpValue = machineData.Exp / MachineExpDef.maxExp;
        ((ExpSprite as Component)as UISprite).GetComponent<UISprite>().fillAmount = newExpValue;
        Level.text = machineData.Level.ToString();
      
    }




}
