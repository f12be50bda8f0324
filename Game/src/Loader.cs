/*
 * Brings asset bundles up to date before a scene change and, on the first run, loads the config
 * tables. The first Start fetches a manifest of file names and MD5 codes and seeds a base list.
 * Later Starts build the list from the target scene, team machines, monsters and skills.
 * CheckDownDownloadFile queues each file whose local hash differs from the manifest.
 * LoadAssetBundle then downloads the queue one file at a time until Finish changes scene or loads
 * the config.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public class Loader : MonoBehaviour {
    public GameObject LoaderObj;
    public UILabel NumTxt;
    public UILabel ProgressNum;
    public UISlider curUISlider;
    public bool NeedCheckDownload;
    /// <summary>
    /// LoadNum is the 1-based position of the file being fetched. LoadMaxNum is the queue size
    /// fixed when downloading starts. Both drive the slider and the counter text.
    /// </summary>
    private int LoadNum;
    private int LoadMaxNum;
    /// <summary>
    /// LoadList holds the files still to download, head first. DownloadList holds every file wanted
    /// for this change, before the hash check.
    /// </summary>
    private List<string> LoadList = new List<string>();
    private List<string> DownloadList = new List<string>();
    [HideInInspector]
    public ConfirmFunc func;
	
	[HideInInspector]
	public bool HaveChangeScene = true;
	
    /// <summary>
    /// Request for the bundle in flight; Update reads its progress.
    /// </summary>
    private WWW baseAsset;
    /// <summary>
    /// Shared by all loaders. It is set only at the end of LoadConfigParser, so when true the
    /// parser tables used by the list builders below are filled.
    /// </summary>
    static bool IsLoad = false;
    void Start() {
        if (LoaderObj != null) {
            LoaderObj.SetActive(true);
        }
        // The manifest is fetched only before the config tables exist. Later loaders reuse the
        // manifest table parsed then.
        if (IsLoad == false) {
            Debug.Log(Application.persistentDataPath);
            StartCoroutine(DownloadFile());
        }
        else {
    		DownloadList.Clear();
    		// Login needs no bundles and loads at once, returning before Finish runs.
    		if (GameGlobal.WillChangeScene == "Login") {
    			Application.LoadLevel(GameGlobal.WillChangeScene);
    			return;
    		}
    		// Guild and Cave set the battle type here. Cave also adds team 0 and team 2 machines
    		// with their weapons.
    		if (GameGlobal.WillChangeScene == "Guild") {
    			GameGlobal.EnterBattleType = GameGlobal.BattleType.Guild;
    			DownloadList.Add(GameGlobal.WillChangeScene + ".unity3d");
    		}
    		else if (GameGlobal.WillChangeScene == "Cave") {
    			GameGlobal.EnterBattleType = GameGlobal.BattleType.Cave;
    			GameGlobal.IsInOreScene = true;
    			DownloadList.Add(GameGlobal.WillChangeScene + ".unity3d");
    			AddMyData(0);//队长
    			AddMyData(2);//守护者
    		}
            else if (GameGlobal.WillChangeScene == "Room_City_3") {
                DownloadList.Add(GameGlobal.WillChangeScene + ".unity3d");
            }
            else if (GameGlobal.WillChangeScene == "GetCard") {
                for (int i = 0; i < GameGlobal.newCardPlayData.Count; i++) {
                    AddEffect(GameGlobal.newCardPlayData[i].newMachineData.MachineDefID, false);
                }
            }
            else if (GameGlobal.WillChangeScene == "PictureItem") {
                AddEffect(GameGlobal.SelectMachineDefID, false);
            }
            else if (GameGlobal.WillChangeScene == "Other") {
                for (int i = 0; i < GameGlobal.OtherMachineDataList.Count; i++) {
                    AddEffect(GameGlobal.OtherMachineDataList[i].MachineDefID, true);
                }
            }
            else {
                DownloadList.Add(GameGlobal.WillChangeScene + ".unity3d");
                AddMyData(0);//队长
                AddSceneData();
            }
            // Duplicates are not removed, so a name added twice is hashed twice and can be queued
            // twice.
            CheckDownDownloadFile();
        }
    }
    /// <summary>
    /// Adds the other players' machines with their skills. If EnterBattleID is a known battle, it
    /// also adds each monster and talk bundle. Monster ID 0 and talk name "0" mark empty entries.
    /// </summary>
    void AddSceneData() {
        for (int i = 0; i < GameGlobal.OtherMachineDataList.Count; i++) {
            AddEffect(GameGlobal.OtherMachineDataList[i].MachineDefID, true);
        }
        if (!Robot.BattleParser.BattleDefInfos.ContainsKey(GameGlobal.EnterBattleID)) {
            return;
        }
        Robot.BattleDef MyBattleDef = Robot.BattleParser.BattleDefInfos[GameGlobal.EnterBattleID];
        for(int i = 0; i < MyBattleDef.BattleMonsterList.Length;i++) {
            if (MyBattleDef.BattleMonsterList[i].MonsterID == 0) {
                continue;
            }
            int MonsterID = MyBattleDef.BattleMonsterList[i].MonsterID;
            AddEffect(MonsterID, true);
        }
		for(int i = 0; i < MyBattleDef.TalkList.Length;i++) {
            if (MyBattleDef.TalkList[i] == "0") {
                continue;
            }
            DownloadList.Add(MyBattleDef.TalkList[i] + ".assetbundle");
        }
    }
    /// <summary>
    /// For each position in the team at TeamIndex, adds the weapon's skill bundles, then the
    /// machine with its own skills. An index past the team count adds nothing.
    /// </summary>
    private void AddMyData(int TeamIndex) {
        if (TeamIndex >= Robot.Hero.playerData.TeamManager.TeamDataList.Count) {
            return;
        }
        Robot.TeamData MyTeamData = Robot.Hero.playerData.TeamManager.TeamDataList[TeamIndex];
        foreach (Robot.TeamPos MyTeamPos in MyTeamData.TeamPosList) {
            Robot.MachineData MyMachineData = Robot.Hero.playerData.MachineDataList[MyTeamPos.MachineIndex];
            // Slot 5 of the equip bag is read as the weapon. An empty slot or an unknown item
            // skips the weapon skill, but the machine is still added.
            Robot.ItemData WeaponItemData = MyMachineData.EquipBag.items[5];
            if (WeaponItemData != null) {
                if (Robot.ItemParser.ItemDefInfos.ContainsKey(WeaponItemData.DefId)) {
                    Robot.ItemDef MyItemDef = Robot.ItemParser.ItemDefInfos[WeaponItemData.DefId];
                    // Only the first AddSkillID entry is used, and 0 means no skill.
                    int SkillID = MyItemDef.AddSkillID[0];
                    if (SkillID != 0) {
                        AddSkill(SkillID);
                    }
                }
            }
            AddEffect(MyMachineData.MachineDefID, true);
        }
    }
    /// <summary>
    /// Adds the machine's prefab bundle, and haveEffects decides whether its initial skills'
    /// bundles follow. IDs missing from the machine table add nothing.
    /// </summary>
    void AddEffect(int MonsterID, bool haveEffects) {
        if (!Robot.MachineParser.MachineDefInfos.ContainsKey(MonsterID)) {
            return;
        }
        Robot.MachineDef MyMachineDef = Robot.MachineParser.MachineDefInfos[MonsterID];
        DownloadList.Add(MyMachineDef.PrefabName + ".assetbundle");
        if (!haveEffects) {
            return;
        }
        for (int i = 0; i < MyMachineDef.InitSkillID.Length; i++) {
            int SkillID = MyMachineDef.InitSkillID[i];
            if (SkillID == 0) {
                continue;
            }
            AddSkill(SkillID);
        }
    }
    /// <summary>
    /// Adds up to four bundles for a skill: begin, fly, hit and sound. The string "0" marks a part
    /// the skill lacks, and an unknown skill adds nothing.
    /// </summary>
    private void AddSkill(int SkillID) {
        if (!Robot.SkillParser.SkillDefInfos.ContainsKey(SkillID)) {
            return;
        }
        Robot.SkillDef MySkillDef = Robot.SkillParser.SkillDefInfos[SkillID];
        if (MySkillDef.SkillPrefab_Begin != "0") {
            DownloadList.Add(MySkillDef.SkillPrefab_Begin + ".assetbundle");
        }
        if (MySkillDef.SkillPrefab_Fly != "0") {
            DownloadList.Add(MySkillDef.SkillPrefab_Fly + ".assetbundle");
        }
        if (MySkillDef.SkillPrefab_Hit != "0") {
            DownloadList.Add(MySkillDef.SkillPrefab_Hit + ".assetbundle");
        }
        if (MySkillDef.SkillSound != "0") {
            DownloadList.Add(MySkillDef.SkillSound + ".assetbundle");
        }
    }
    /// <summary>
    /// Fetches the manifest text from the configured host. On any error it logs and starts itself
    /// again at once, so it retries until a response arrives.
    /// </summary>
    IEnumerator DownloadFile() {
        string path = "http://" + Global.Config.Download_IP + "/" + Global.Config.Download_Path + "/Android/DownloadInfo.txt";
        WWW asset = new WWW(path);
        yield return asset;
        if (asset.error != null) {
            Debug.Log("DownloadInfo.txt---" + asset.error);
            StartCoroutine(DownloadFile());
            yield break;
        }
        if (asset.isDone) {
            // The table is cleared before parsing so only entries from this manifest remain.
            Common.DownloadParser.DownloadDefInfos.Clear();
            string txtContent = System.Text.Encoding.UTF8.GetString(asset.bytes);
            Common.DownloadParser curDownloadParser = new Common.DownloadParser();
            curDownloadParser.szFileName = "DownloadInfo";
            curDownloadParser.Reader = new System.IO.StringReader(txtContent);
            curDownloadParser.OnLoad();
            // Counters and both lists are reset, then seeded with files the first run always
            // checks. These include ConfigParser.assetbundle, which LoadConfigParser opens
            // afterwards.
            LoadNum = 0;
            LoadMaxNum = 0;
            LoadList.Clear();
            DownloadList.Clear();
            DownloadList.Add("ConfigParser.assetbundle");
            DownloadList.Add("Teach.assetbundle");
            //不知道的刷属性特效
            DownloadList.Add("Effect_Nuqi.assetbundle");
            DownloadList.Add("Effect_Death.assetbundle");
            DownloadList.Add("Effect_Begin.assetbundle");
            DownloadList.Add("Effect_CardEffect_1.assetbundle");
            DownloadList.Add("P_120.assetbundle");
            DownloadList.Add("P_130.assetbundle");
            DownloadList.Add("P_140.assetbundle");
            DownloadList.Add("P_150.assetbundle");
            CheckDownDownloadFile();
        }
    }
    /// <summary>
    /// Queues into LoadList every wanted file whose local copy is missing or whose MD5 differs from
    /// the manifest. Names absent from the manifest are only logged, so they are never downloaded.
    /// </summary>
    void CheckDownDownloadFile() {
        for (int i = 0; i < DownloadList.Count; i++) {
            string PrefabName = DownloadList[i];
            if (!Common.DownloadParser.DownloadDefInfos.ContainsKey(PrefabName)) {
                Debug.Log(PrefabName);
                continue;
            }
            Common.DownloadDef MyDownloadDef = Common.DownloadParser.DownloadDefInfos[PrefabName];
            string fileName = Application.persistentDataPath + "/" + PrefabName;
            System.IO.FileInfo file = new System.IO.FileInfo(fileName);
            if (file.Exists) {
                System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                byte[] buffer = md5.ComputeHash(fs);
                fs.Close();
                // The hash becomes lowercase hex, two characters per byte, so 16 bytes give 32
                // characters. The string comparison is case-sensitive. Saved files are the
                // decompressed bundles, so a file is skipped only if MD5_Code matches the
                // decompressed bytes in lowercase.
                StringBuilder sb = new StringBuilder();
                for (int j = 0; j < buffer.Length; j++) {
                    sb.Append(buffer[j].ToString("x2"));
                }
                string MyMD5 = sb.ToString();
                if (MyMD5 == MyDownloadDef.MD5_Code) {
                    continue;
                }
                else {
                    LoadList.Add(PrefabName);
                }
            }
            else {
                LoadList.Add(PrefabName);
            }
        }
        BeginDownloadFile();
    }
    /// <summary>
    /// LoadNum starts at 1, so the first file shows as 1 of LoadMaxNum. With nothing queued, the
    /// counter text is cleared and Finish runs straight away.
    /// </summary>
    void BeginDownloadFile() {
        if (LoadList.Count > 0) {
            LoadNum = 1;
            LoadMaxNum = LoadList.Count;
            StartCoroutine(LoadAssetBundle());
        }
        else {
            NumTxt.text = string.Empty;
            Finish();
        }
    }
    /// <summary>
    /// Shows the percent received of the current file; nothing happens before the first request.
    /// </summary>
    public void Update() {
        if (baseAsset == null) {
            return;
        }
        ProgressNum.text = ((int)(baseAsset.progress * 100)).ToString();
    }
    /// <summary>
    /// Downloads the head of LoadList, then starts a new coroutine for the next head, so files go
    /// strictly one after another.
    /// </summary>
    public IEnumerator LoadAssetBundle() {
        if (LoadList.Count == 0) {
            yield return null;
        }
        string BundleURL = string.Empty;
        string PrefabName = LoadList[0];
        BundleURL = "http://" + Global.Config.Download_IP + "/" + Global.Config.Download_Path + "/Android/" + PrefabName;
        Debug.Log(BundleURL);
        // Progress set before the request. For file 2 of 4, curNum is 0.5, the slider sits at half
        // and the text shows 50.
        float curNum = ((float)LoadNum) / ((float)LoadMaxNum);
        curUISlider.value = curNum;
        NumTxt.text = ((int)(curNum * 100)).ToString();
        baseAsset = new WWW(BundleURL);
        yield return baseAsset;
        if (baseAsset.isDone) {
            LoadNum++;
            if (baseAsset.error == null) {
                // The downloaded bytes are decompressed before writing, so the local file is the
                // form that hashing and AssetBundle loads read.
                byte[] DataBytes = Common.CompressHelper.DecompressBytes(baseAsset.bytes);
                System.IO.File.WriteAllBytes(Application.persistentDataPath + "/" + PrefabName, DataBytes);
                Debug.Log("Write: " + PrefabName);
                // After a success the text shows the incremented count, for example 2/4 once the
                // first of four files is written.
                NumTxt.text = LoadNum + "/" + LoadMaxNum;
                if (LoadList.Contains(PrefabName)) {
                    // Only the head is removed, which is the file just written. Finish runs once
                    // the queue is empty.
                    LoadList.RemoveAt(0);
                }
                if (LoadList.Count > 0) {
                    StartCoroutine(LoadAssetBundle());
                }
                else if (LoadList.Count == 0) {
                    Finish();
                }
            }
            else {
                Debug.Log(PrefabName + "---" + baseAsset.error);
                // On error, the increment is undone and the same head file is requested again,
                // with no limit on tries.
                LoadNum--;
                StartCoroutine(LoadAssetBundle());
            }
        }
    }
    /// <summary>
    /// With NeedCheckDownload set, moves to GameGlobal.WillChangeScene if HaveChangeScene is also
    /// set. Guild and Cave set the battle type here because Start's first-run path skips that
    /// setup. Login returns before the cleanup below.
    /// </summary>
    void Finish() {
        if (NeedCheckDownload) {
			if(HaveChangeScene) {
	            if (GameGlobal.WillChangeScene == "Login") {
	                Application.LoadLevel(GameGlobal.WillChangeScene);
	                return;
	            }
	            else {
	                if (GameGlobal.WillChangeScene == "Guild") {
	                    GameGlobal.EnterBattleType = GameGlobal.BattleType.Guild;
	                }
	                else if (GameGlobal.WillChangeScene == "Cave") {
	                    GameGlobal.EnterBattleType = GameGlobal.BattleType.Cave;
	                    GameGlobal.IsInOreScene = true;
	                }
	                GameCtrl myGameCtrl = FindObjectOfType(typeof(GameCtrl)) as GameCtrl;
	                if (myGameCtrl != null) myGameCtrl.LoadLevel(GameGlobal.WillChangeScene);
	            }
			}
        }
        else {
            GameCtrl myGameCtrl = FindObjectOfType(typeof(GameCtrl)) as GameCtrl;
            if (myGameCtrl != null) myGameCtrl.gameObject.SendMessage("OtherOpen", SendMessageOptions.DontRequireReceiver);
            LoadConfigParser();
        }
        if (LoaderObj != null) {
            LoaderObj.SetActive(false);
        }
        // Cleared after the call, so the callback runs at most once.
        if (func != null) {
            func();
            func = null;
        }
        Destroy(gameObject);
    }
    /// <summary>
    /// Reads every config table from the downloaded ConfigParser bundle. Each text is pushed with
    /// its parser under its table name, then LoadAllFiles parses them all. IsLoad limits this to
    /// one run while the flag stays set.
    /// </summary>
    void LoadConfigParser() {
        if (IsLoad) {
            return;
        }
        AssetBundle textBundle = AssetBundle.CreateFromFile(Application.persistentDataPath + "/ConfigParser.assetbundle");
        TextAsset AchievementTextAsset = (TextAsset)textBundle.Load("AchievementInfo");
        Common.ConfigParserManager.Push(new Robot.AchievementParser(), new System.IO.StringReader(AchievementTextAsset.text), "AchievementInfo");
        TextAsset ItemInfoTextAsset = (TextAsset)textBundle.Load("ItemInfo", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Robot.ItemParser(), new System.IO.StringReader(ItemInfoTextAsset.text), "ItemInfo");
        TextAsset ShopInfoTextAsset = (TextAsset)textBundle.Load("ShopInfo", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Robot.ShopParser(), new System.IO.StringReader(ShopInfoTextAsset.text), "ShopInfo");
        TextAsset SkillInfoTextAsset = (TextAsset)textBundle.Load("SkillInfo", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Robot.SkillParser(), new System.IO.StringReader(SkillInfoTextAsset.text), "SkillInfo");
        TextAsset MachineInfoTextAsset = (TextAsset)textBundle.Load("MachineInfo", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Robot.MachineParser(), new System.IO.StringReader(MachineInfoTextAsset.text), "MachineInfo");
        TextAsset ExpInfoTextAsset = (TextAsset)textBundle.Load("ExpInfo", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Common.ExpParser(), new System.IO.StringReader(ExpInfoTextAsset.text), "ExpInfo");
        TextAsset BattleInfoTextAsset = (TextAsset)textBundle.Load("BattleInfo", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Robot.BattleParser(), new System.IO.StringReader(BattleInfoTextAsset.text), "BattleInfo");
        TextAsset BattleScoreInfoTextAsset = (TextAsset)textBundle.Load("BattleScoreInfo", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Robot.BattleScoreParser(), new System.IO.StringReader(BattleScoreInfoTextAsset.text), "BattleScoreInfo");
        TextAsset ItemInlayInfoTextAsset = (TextAsset)textBundle.Load("ItemInlayInfo", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Robot.ItemInlayParser(), new System.IO.StringReader(ItemInlayInfoTextAsset.text), "ItemInlayInfo");
        TextAsset ComposeInfoTextAsset = (TextAsset)textBundle.Load("ComposeInfo", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Robot.ComposeParser(), new System.IO.StringReader(ComposeInfoTextAsset.text), "ComposeInfo");
        TextAsset PVPscoreInfoTextAsset = (TextAsset)textBundle.Load("PVPscoreInfo", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Robot.PVPscoreParser(), new System.IO.StringReader(PVPscoreInfoTextAsset.text), "PVPscoreInfo");
        TextAsset NewPlayerTeachInfoTextAsset = (TextAsset)textBundle.Load("NewPlayerTeachInfo", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Common.NewPlayerTeachParser(), new System.IO.StringReader(NewPlayerTeachInfoTextAsset.text), "NewPlayerTeachInfo");
        TextAsset CardPlayInfoTextAsset = (TextAsset)textBundle.Load("CardPlayInfo", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Robot.CardPlayParser(), new System.IO.StringReader(CardPlayInfoTextAsset.text), "CardPlayInfo");
        TextAsset FettersInfoTextAsset = (TextAsset)textBundle.Load("FettersInfo", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Robot.FettersParser(), new System.IO.StringReader(FettersInfoTextAsset.text), "FettersInfo");
        TextAsset GuildExpInfoTextAsset = (TextAsset)textBundle.Load("GuildExpInfo", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Common.GuildExpParser(), new System.IO.StringReader(GuildExpInfoTextAsset.text), "GuildExpInfo");
        TextAsset ItemLevelUpInfoTextAsset = (TextAsset)textBundle.Load("ItemLevelUpInfo", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Robot.ItemLevelUpParser(), new System.IO.StringReader(ItemLevelUpInfoTextAsset.text), "ItemLevelUpInfo");
        TextAsset SignInfoTextAsset = (TextAsset)textBundle.Load("SignInfo", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Robot.SignParser(), new System.IO.StringReader(SignInfoTextAsset.text), "SignInfo");
        TextAsset NameRand1TextAsset = (TextAsset)textBundle.Load("NameRand_1", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Common.NameRandParser_1(), new System.IO.StringReader(NameRand1TextAsset.text), "NameRand_1");
        TextAsset NameRand2TextAsset = (TextAsset)textBundle.Load("NameRand_2", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Common.NameRandParser_2(), new System.IO.StringReader(NameRand2TextAsset.text), "NameRand_2");
        TextAsset NameRand3TextAsset = (TextAsset)textBundle.Load("NameRand_3", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Common.NameRandParser_3(), new System.IO.StringReader(NameRand3TextAsset.text), "NameRand_3");
        TextAsset VIP_ExpInfoTextAsset = (TextAsset)textBundle.Load("VIP_ExpInfo", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Common.VIP_ExpParser(), new System.IO.StringReader(VIP_ExpInfoTextAsset.text), "VIP_ExpInfo");
        TextAsset RewardInfoTextAsset = (TextAsset)textBundle.Load("RewardInfo", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Robot.RewardParser(), new System.IO.StringReader(RewardInfoTextAsset.text), "RewardInfo");
        TextAsset LoadingNoticeInfoTextAsset = (TextAsset)textBundle.Load("LoadingNoticeInfo", typeof(TextAsset));
        Common.ConfigParserManager.Push(new Common.LoadingNoticeParser(), new System.IO.StringReader(LoadingNoticeInfoTextAsset.text), "LoadingNoticeInfo");
        // Parsing runs only after every table is pushed. The readers hold managed strings, so
        // unloading the bundle and its assets afterwards leaves them readable.
        Common.ConfigParserManager.LoadAllFiles();
        textBundle.Unload(true);
        // Set last, so later loaders skip the manifest fetch and take the list-building path in
        // Start.
        IsLoad = true;
    }
}
