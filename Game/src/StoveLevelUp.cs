/*
 * Opens the ore screen's upgrade panel for one furnace. After a level check it swaps UI_Ore's
 * panels, turns off every furnace's collider and points AddGuardian at this furnace. It then fills
 * in the current and next level, output per minute, output type and upgrade cost, and stores the
 * furnace and machine selection in GameGlobal.
 */
using UnityEngine;
using Robot;

public class StoveLevelUp : MonoBehaviour
{

    public GameObject StoveAnim;
    public GameObject StoveHeadAnim;

    public GameObject Stove;

    public int StoveIndex = -1;

    public int curMachineIndex = -1;

    public int LimitLv = -1;

    void OnClick()
    {
        GameObject gmaeUI = GameObject.Find("UI_Ore");

        if (gmaeUI == null)return;
        // LimitLv -1 marks a furnace that isn't set up, and the click is ignored.
        if (LimitLv == -1) return;

        if (Robot.Hero.playerData.GetPlayerMachineData().Level < LimitLv)
        {
            //提示
            FindObjectOfType<UI_Ore>().Tips.SetActive(true);
            string str = "等级需达到" + LimitLv + "级";
            // The tip text goes to an object named TipTxt_0, which must exist while the tips are
            // shown.
            GameObject.Find("TipTxt_0").GetComponent<UILabel>().text = str;

            return;
        }

        gmaeUI.GetComponent<UI_Ore>().OreUI.SetActive(false);

        gmaeUI.GetComponent<UI_Ore>().StoveLevelUp.SetActive(true);//显示炼炉升级界面

        StoveLevelUp[] mStoveScripts =  FindObjectsOfType<StoveLevelUp>();

        foreach (StoveLevelUp script in mStoveScripts)
        {
            // Colliders are turned off on every furnace before the index check, so a furnace with
            // index -1 still opens the panel and locks the others.
            script.Stove.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        if (StoveIndex == -1)
            return;

        FindObjectOfType<AddGuardian>().GuardianIndex = StoveIndex;        //火炉的索引

        // StoveIndex must be a valid position in StoveDataList.
        StoveData curStoveData = Hero.playerData.MyOreData.StoveDataList[StoveIndex];        // 当前火炉

        //等级
        gmaeUI.GetComponent<UI_Ore>().StoveLevel.text = curStoveData.Level.ToString();       //基础火炉等级

        //下一级
        int curStoveLevel = curStoveData.Level + 1;
        gmaeUI.GetComponent<UI_Ore>().NextStoveLevel.text = curStoveLevel.ToString();

        //每分钟产出公式
        //Cost = 200 * (1+选中火炉等级*0.1-0.1)

        //当前等级产出和下一级产出
        float CurQuTemp =   curStoveData.Level * 0.1f;
        // Output is 200 × (1 + level × 0.1 − 0.1), which is 200 plus 20 for each level above 1.
        // Level 1 gives 200 and level 5 about 280, before the cast below drops the fraction.
        float CurQuChanNeng = 200f * (1f + CurQuTemp - 0.1f);

        float NextQuTemp = (curStoveData.Level+1) * 0.1f;
        float NextQuChanNeng = 200f * (1f + NextQuTemp - 0.1f);

        //按火炉类型改变文字
        if (StoveIndex == 3)
        {
            gmaeUI.GetComponent<UI_Ore>().ChanNengType_0.GetComponent<UILabel>().text = "精魂/分钟";
            gmaeUI.GetComponent<UI_Ore>().ChanNengType_1.GetComponent<UILabel>().text = "精魂/分钟";

        }
        else if (StoveIndex == 4)
        {
            gmaeUI.GetComponent<UI_Ore>().ChanNengType_0.GetComponent<UILabel>().text = "将魂/分钟";
            gmaeUI.GetComponent<UI_Ore>().ChanNengType_1.GetComponent<UILabel>().text = "将魂/分钟";
        }
        else
        {
            gmaeUI.GetComponent<UI_Ore>().ChanNengType_0.GetComponent<UILabel>().text = "金币/分钟";
            gmaeUI.GetComponent<UI_Ore>().ChanNengType_1.GetComponent<UILabel>().text = "金币/分钟";
        }

        //当前每分钟产出
        gmaeUI.GetComponent<UI_Ore>().curChanNeng.text = ((int)CurQuChanNeng).ToString();
        //下一级每分钟产出
        gmaeUI.GetComponent<UI_Ore>().NextChanNeng.text = ((int)NextQuChanNeng).ToString();

        //升级需消耗矿石
        gmaeUI.GetComponent<UI_Ore>().NeedMoney.text = curStoveData.GetLevelUpCostMoney().ToString();

        GameGlobal.StoveIndex = StoveIndex;                                //当前界面选择的火炉
        GameGlobal.SelectMachineIndex = curMachineIndex;
	}
}
