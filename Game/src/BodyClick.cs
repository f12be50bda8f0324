/*
 * Records which body part of a machine is chosen for fusion. It requires a fusion component
 * already selected from the bag and a valid machine with a known definition. It then resets the
 * fuse quantity to 1 and stores bodyIndex globally.
 */
using UnityEngine;
using Robot;
//玩家装备融合部件回调
public class BodyClick : MonoBehaviour {
    public int bodyIndex = -1;
    public int machineIndex = -1;

    public void OnClick()
    {
        //检查融合组件是否为空
        if(GameGlobal.BodyPartUseItemIndex < 0 || GameGlobal.BodyPartUseItemIndex >= Hero.playerData.InventoryBag.items.Count)
        {
            GameGlobal.Remind("请选择融合组件！");
            return;
        }
        if (machineIndex < 0 || machineIndex >= Hero.playerData.MachineDataList.Count)
            return;
        MachineData mMachineData = Hero.playerData.MachineDataList[machineIndex];
        if(!MachineParser.MachineDefInfos.ContainsKey(mMachineData.MachineDefID))
            return;
        MachineDef mMachineDef = MachineParser.MachineDefInfos[mMachineData.MachineDefID];

        // bodyIndex is not range-checked, so it must be a valid slot in the machine's equipment
        // bag; an empty slot is ignored.
        if(mMachineData.EquipBag.items[bodyIndex] == null)
        {
            return;
        }
        GameObject FuseItemNum =  GameObject.Find("FuseItemNum");
        if(FuseItemNum == null)
        {
            return;
        }
        FuseItemNum.GetComponent<UILabel>().text = "1";
        // Copies the value into the parent input so the input matches the label.
        FuseItemNum.transform.parent.GetComponent<UIInput>().value = FuseItemNum.GetComponent<UILabel>().text;
        GameGlobal.SelectMachineFuseBodyIndex = bodyIndex;
    }
}
