/*
 * Machine entry in the skill screen's list. UpdateItem shows the machine's portrait and name and
 * clears its highlight. OnClick highlights only this entry, records it as
 * GameGlobal.SelectMachineID_Skill, and makes every SkillItemSlot refresh and mark itself against
 * this machine's data.
 */
using UnityEngine;
using Robot;

public class CommandSkillItemSlot : MonoBehaviour 
{
    //头像
    public UISprite CommandImg;
    //机体名字
    public UILabel CommandName;
    //选中图片
    public GameObject SelectImg;
    //机体索引
    public int MachineIndex = -1;

	//点击
	public void OnClick()
	{
        Robot.MachineData machineData = GlobalFunc.GetMachineData(Robot.Hero.playerData.MachineDataList, MachineIndex);
        if (machineData == null)
            return;

        // Every entry of this type in the scene is cleared first, so only this one stays
        // highlighted.
        CommandSkillItemSlot[] SelectArray = GameObject.FindObjectsOfType<CommandSkillItemSlot>();
        foreach (CommandSkillItemSlot item in SelectArray)
        {
            item.SelectImg.SetActive(false);

        }
        //选中
        this.SelectImg.SetActive(true);

        //判断选择一个上阵的机体
        GameGlobal.SelectMachineID_Skill = MachineIndex;

		//加载技能栏
		SkillItemSlot[] allItems = GameObject.FindObjectsOfType<SkillItemSlot>();
		// Each skill slot runs UpdateItem before CheckItem, after the global selection is already
		// set.
		foreach( SkillItemSlot curItem in allItems )
		{
			//更新
			curItem.UpdateItem();
			//标记
			curItem.CheckItem( machineData );
		}
	}

    //更新机体
	public void UpdateItem()
	{
        //获取机体
        Robot.MachineData machineData = GlobalFunc.GetMachineData(Robot.Hero.playerData.MachineDataList, MachineIndex);

        if (machineData == null)
        {
            return;
        }

        if (!MachineParser.MachineDefInfos.ContainsKey(machineData.MachineDefID))
            return;

        MachineDef curMachineDef = MachineParser.MachineDefInfos[machineData.MachineDefID];

        //设置机体头像
        CommandImg.spriteName = curMachineDef.ImageName;

        //设置名称
        CommandName.text = "[FFD8AA]" + machineData.name + "[-]";

        //关闭选中
        SelectImg.SetActive(false);

	}
}
