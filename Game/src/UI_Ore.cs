/*
 * Runs the ore screen, which unlocks at lead machine level 30. OnEnable clears the close button's
 * interface lists and calls UpdateItem, which places a model of each machine in team 2 at its
 * guard slot and points the matching stove at that machine. Update then uses countdown timers to
 * refresh the elapsed time about once a second and the projected money amounts every 60 and 300
 * seconds. It also shows the reward button while the ore data reports a reward can be taken.
 */
using System;
using UnityEngine;
using Common;
using Robot;
using System.Globalization;

public class UI_Ore : MonoBehaviour
{
    public GameObject CloseBtn;

    public UILabel Money1;
    public UILabel Money3;
    public UILabel Money4;
    public UILabel TimeTxt;
    public UILabel ProtectTip;
    public GameObject OreUI;
    public float AddTimeMoney1;
    public float AddTimeMoney3;
    public UILabel MianZhanPaiNum;
    public UILabel MianZhanPaiMoney;
    public float TimeRefresh;
	public GameObject OpenProtetct;
	public GameObject ProtetctUse;

    public UILabel StoveLevel;
    public UILabel NextStoveLevel;
    public UILabel curChanNeng;
    public UILabel NextChanNeng;
    public UILabel NeedMoney;
    public GameObject StoveLevelUp;
    public GameObject GetReward;
    public GameObject Title;

    public GameObject ChanNengType_0;
    public GameObject ChanNengType_1;

    public GameObject Tips;

    public GameObject UI_Root;
    void OnEnable()
    {
        // Without CloseBtn assigned the screen does no setup at all.
        if (CloseBtn == null)
        {
            return;
        }
        // Below level 30 the whole screen stays hidden, and Update also stops early.
        if (Hero.playerData.GetPlayerMachineData().Level < 30)
        {
            UI_Root.SetActive(false);
            return;
        }
        UI_Root.SetActive(true);

        CloseAndOpen closeAndOpen = CloseBtn.GetComponent<CloseAndOpen>();
        closeAndOpen.CloaseInterfaces.Clear();
        closeAndOpen.OpenInterfaces.Clear();
        GetReward.SetActive(false);
        UpdateItem();
    }
    public void UpdateItem()
    {
		// Team index 2 holds the guard machines; only slots 0 to 4 that have both a ShouHuZhe_
		// object and a valid machine index are filled.
		var td = Hero.playerData.TeamManager.TeamDataList[2];
        for (int i = 0, count = td.TeamPosList.Count; i<count; i++)
        {
            int pos = td.TeamPosList[i].pos;
            if (pos < 0 || pos > 4)
            {
                continue;
            }
            GameObject shouhuPosObj = GameObject.Find("ShouHuZhe_" + pos);
           
            if (shouhuPosObj == null)
            {
                continue;
            }
            int machineIndex = td.TeamPosList[i].MachineIndex;
          
            if (machineIndex >= Hero.playerData.MachineDataList.Count)
            {
                continue;
            }
            GameObject stovePosObj = GameObject.Find("Stove_" + pos);
            if (stovePosObj !=null && stovePosObj.GetComponent<StoveLevelUp>())
            {
                // The stove in the same slot is pointed at that machine's index, even when its
                // machine definition is missing and the slot is then skipped.
                stovePosObj.GetComponent<StoveLevelUp>().curMachineIndex = machineIndex;
            }
            MachineData md = Hero.playerData.MachineDataList[machineIndex];
            if (!MachineParser.MachineDefInfos.ContainsKey(md.MachineDefID))
            {
                continue;
            }
            MachineDef machineDef = MachineParser.MachineDefInfos[md.MachineDefID];
            GameObject prefab = null;
            if (GameGlobal.IsDownLoad)
            {
                string appDataPath = Application.persistentDataPath;
                string path1 = appDataPath + "/" + machineDef.PrefabName + ".assetbundle";
                // The model is read from a file named after PrefabName with an .assetbundle
                // extension in the persistent data folder. The bundle is unloaded with false, so
                // the instantiated copy stays alive.
                AssetBundle ab = AssetBundle.CreateFromFile(path1);
                prefab = (GameObject)GameObject.Instantiate(ab.mainAsset);
                ab.Unload(false);
            }
            else
            {
                //加载MachineDef中PrefabName对应的prefab            
                string appDataPath = UnityEngine.Application.persistentDataPath;
                string path1 = appDataPath + "/" + machineDef.PrefabName + ".assetbundle";
                AssetBundle ab = AssetBundle.CreateFromFile(path1);
                prefab = (GameObject)GameObject.Instantiate(ab.mainAsset);
                ab.Unload(false);
            }

            
            // Clears the slot before binding so repeated calls do not stack models; the box
            // collider is removed, so clicks on the model are left to the added MachineClick
            // component.
            Helper.DestroyChildren(shouhuPosObj);
            Helper.Bind(shouhuPosObj.transform, prefab, false);
            GameGlobal.SetLayer(prefab, "Default");
            prefab.transform.localScale = new Vector3(1, 1, 1);
            GameObject.Destroy(prefab.GetComponent<BoxCollider>());
            prefab.GetComponent<CharacterStatus>().MachineData = md;
            prefab.GetComponent<CharacterStatus>().EquipAllItem();
            prefab.GetComponent<CharacterStatus>().MachineIndex = machineIndex;
            prefab.AddComponent<MachineClick>();
            prefab.GetComponent<MachineClick>().IsCanUse = true;
            // Each pass through the loop enables the box collider of every StoveLevelUp in the
            // scene.
            StoveLevelUp[] stoLevelUp= FindObjectsOfType<StoveLevelUp>();
            foreach (StoveLevelUp item in stoLevelUp)
            {
                item.gameObject.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    void Update()
    {
        if (Hero.playerData.GetPlayerMachineData().Level < 30)
        {
            return;
        }
        //显示时在调用此方法
        if (UI_Root.activeSelf == false)
        {
            return;
        }

        // Elapsed time since the ore data's reset time, shown as hours, minutes and seconds. For
        // example, 1 h 5 min 3 s becomes "01:05:03"; whole days are not shown.
        TimeSpan ts = DateTime.Now - Hero.playerData.MyOreData.ResetTime;
        TimeRefresh -= Time.deltaTime;
		
		// The reward button is switched only when its state differs from CanGet, so SetActive is
		// not called every frame.
		if(GetReward.activeSelf == false)
		{
			if(Hero.playerData.MyOreData.CanGet())
			{
				GetReward.SetActive(true);
			}
		}
		else
		{
			if(!Hero.playerData.MyOreData.CanGet())
			{
				GetReward.SetActive(false);
			}
		}
        if (TimeRefresh<=0)
        {           
            TimeTxt.text = ts.Hours.ToString("00", CultureInfo.InvariantCulture)
                + ts.Minutes.ToString(":00", CultureInfo.InvariantCulture)
                + ts.Seconds.ToString(":00", CultureInfo.InvariantCulture);
            TimeRefresh = 1;
        }
        // The inspector starting values act as the first delay, so a value of 0 updates on the
        // first frame. After that, money type 1 is recalculated every 60 seconds.
        AddTimeMoney1 -= Time.deltaTime;
        if (AddTimeMoney1 <=0)
        {
            int count = Hero.playerData.MyOreData.GetAddMoney(MoneyType.TypeMoney_1, Hero.playerData.TeamManager, Hero.playerData.MachineDataList);
            Money1.text = count.ToString();
            AddTimeMoney1 = 60;
        }

        // The PVP ticket and exploit amounts share one timer and are recalculated every 300
        // seconds.
        AddTimeMoney3 -= Time.deltaTime;
        if (AddTimeMoney3 <=0)
        {
            int countmianzhanpai = Hero.playerData.MyOreData.GetAddMoney(MoneyType.MoneyType_PVPTicket, Hero.playerData.TeamManager, Hero.playerData.MachineDataList);
            int CountExpoit = Hero.playerData.MyOreData.GetAddMoney(MoneyType.MoneyType_Exploit, Hero.playerData.TeamManager, Hero.playerData.MachineDataList);
            Money3.text = countmianzhanpai.ToString();
            Money4.text = CountExpoit.ToString();
            AddTimeMoney3 = 300;
        }      
    }
}
