/*
 * Works out auto-attacks, single-hit damage and team-formation bonuses for a twelve-slot battle
 * layout. Slots 0-5 of AttackPosList hold one side and slots 6-11 the other. PlayerAutoAttack
 * picks a target, then either starts a skill (with an optional asset-bundle effect and cinematic
 * camera) or moves the game state to a normal attack. CalcAllHurtTest turns attack, defence, buffs
 * and talents into one damage number from SkipTestingData components. AddTeamAttribute writes
 * TeamRank* bonuses onto CharacterStatus for one side, and GetOtherPlayerTeamKindID supplies the
 * opponent's formation kind. All methods share the GameGlobal statics TargetObj, AttackObj,
 * AttackPosList and the battle flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Robot;
using Common;

public static partial class GameGlobal
{
    /// <summary>
    /// Chooses TargetObj and then branches on the global AttackObj rather than on Obj. With 100 or
    /// more MP and no NotUseSkill buff it tries the skill path. Otherwise it asks for the
    /// "AttackTargetBefore" state. Every state change is suppressed while IsSkipBattle is set.
    /// </summary>
    public static void PlayerAutoAttack(GameObject Obj)
    {
        if (Obj == null)
        {
            return;
        }

        // FindTargetObj is called once here and again in the else branch. When it finds nothing,
        // the first living occupant of slots 6-11 is taken in slot order. If all six slots are
        // empty or dead, TargetObj keeps whatever value it held before.
        if (FindTargetObj(Obj) == null)
        {
            for(int i=6; i<12; i++)
            {
                GameObject MyTempObj =  AttackPosList[i].GetComponent<CameraPos>().MyObj;
                if (MyTempObj == null || MyTempObj.GetComponent<CharacterStatus>().IsDead())
                {
                    continue;
                }
                TargetObj = MyTempObj;
                break;     
            }
        }
        else
        {
            TargetObj = FindTargetObj(Obj);
        }

        // Skill 1 is set before the MP check, so it is the value left behind whenever the
        // normal-attack branch runs.
        AttackSkillID = 1;

        // The MP threshold is an inclusive 100. MP is only read here and is not spent by this
        // method.
        if (AttackObj.GetComponent<CharacterStatus>().MP >= 100 && !IsHaveBuffState(AttackObj,AbilityState.NotUseSkill))
        {
            // The flag is raised before the definition lookups. If either of the two lookups below
            // fails, the method returns with IsUseSkill still true and no state change requested.
            AttackObj.GetComponent<CharacterStatus>().IsUseSkill = true;
            if (!MachineParser.MachineDefInfos.ContainsKey(AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID))
            {
                return;
            }

            int MachineDefID = AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID;
            MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];
            // The skill taken is always the second entry of the machine's InitSkillID array, so
            // that array must have at least two entries.
            int SkillID =  curMachineDef.InitSkillID[1];

            
            if (!SkillParser.SkillDefInfos.ContainsKey(SkillID))
            {
                return;
            }
          
            SkillDef curSkillDef = SkillParser.SkillDefInfos[SkillID];

            // A BattleSpeed of 1 plays the full cinematic: HP bars hidden, map hidden, max-skill
            // UI shown. Any other speed only spawns the effect and then switches state.
            if (BattleSpeed == 1)
            {

                // The bars are hidden before ReleaseSkill is known. If ReleaseSkill returns false,
                // this method does not show them again before falling through to the normal
                // attack.
                for (int i = 0; i < curUictrl.HpBarList.Count; i++)
                {
                    if (curUictrl.HpBarList[i] != null)
                    {
                        curUictrl.HpBarList[i].SetActive(false);
                    }
                }

                string AttackerPos = AttackObj.transform.parent.gameObject.name;
                int Index = FindAttackerPos(AttackerPos);
                // The bool from ReleaseSkill chooses the path. True means the skill effect is
                // played and "UseSkillState" is requested. False falls back to the normal attack
                // state.
                bool IsHaveEffect = ReleaseSkill();
                if (IsHaveEffect)
                {

                    // The cinematic needs an object named "CameraRoot" in the scene. Without it
                    // the method returns after ReleaseSkill succeeded, with no state change and
                    // the HP bars still hidden.
                    if (GameObject.Find("CameraRoot") != null)
                    {

                        GameObject.FindObjectOfType<WHCameraShake>().enabled = false;

                     
                        curUictrl.Camera_3D.SetActive(false);

                        string SkillName = "Effect_" + AttackObj.name;

                        // The effect bundle is looked up by the attacker's GameObject name. An
                        // attacker named "Robot_3", for example, loads persistentDataPath +
                        // "/Effect_Robot_3.assetbundle".
                        string Path = Application.persistentDataPath + "/" + SkillName + ".assetbundle";
                        // CreateFromFile returns null when the file is absent, and the null check
                        // below then skips the effect without failing the skill.
                        AssetBundle bundle1 = AssetBundle.CreateFromFile(Path);
                        if (bundle1 != null)
                        {
                            GameObject EffectObj = UnityEngine.Object.Instantiate(bundle1.mainAsset) as GameObject;
                            Helper.Bind(AttackObj.transform.parent.transform, EffectObj);

                            // Unload(false) frees the bundle but keeps the instantiated EffectObj
                            // alive, so the effect still plays after this line.
                            bundle1.Unload(false);
                        }



                        // FindObjectOfType searches the whole scene on each call. These lines need
                        // a GameCtrl and a UiCtrl to exist, or they throw.
                        GameObject.FindObjectOfType<GameCtrl>().MapScene.SetActive(false);
                        GameObject.FindObjectOfType<UiCtrl>().UI_MaxSkill.SetActive(true);
                        LoadRoleInSkillBG(MachineDefID);

                        if (!IsSkipBattle)
                        {
                            SetGameState("UseSkillState");
                        }
                        return;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    // This is the fallback taken when ReleaseSkill reports no effect at speed 1.
                    if (!IsSkipBattle)
                    {
                        SetGameState("AttackTargetBefore");
                    }
                }    
            }
            else
            {
                // This is the fast path for speeds other than 1. It spawns the same bundle effect,
                // but does not touch the camera, the HP bars or the UI panels.
                bool IsHaveEffect = ReleaseSkill();
                if (IsHaveEffect)
                {

                    string SkillName = "Effect_" + AttackObj.name;

                    string Path = Application.persistentDataPath + "/" + SkillName + ".assetbundle";
                    AssetBundle bundle1 = AssetBundle.CreateFromFile(Path);
                    if (bundle1 != null)
                    {
                        GameObject EffectObj = UnityEngine.Object.Instantiate(bundle1.mainAsset) as GameObject;
                        Helper.Bind(AttackObj.transform.parent.transform, EffectObj);

                        bundle1.Unload(false);
                    }

                    if (!IsSkipBattle)
                    {
                        SetGameState("UseSkillState");
                    }
                    return;
                }
                else
                {
                    if (!IsSkipBattle)
                    {
                        SetGameState("AttackTargetBefore");
                    }
                }     
            }
        }
        else
        {
            // This is the plain attack, reached when MP is below 100 or the NotUseSkill buff is
            // present.
            if (!IsSkipBattle)
            {
                SetGameState("AttackTargetBefore");
            }   
        }
    }

    /// <summary>
    /// Looks only at equipment slot 0 of the attacker's EquipBag. The weapon is selected only when
    /// its DefId equals WeaponID. The method still returns true whenever slot 0 holds any item. It
    /// returns false for a null AttackObj, a WeaponID of 0, or an empty slot 0.
    /// </summary>
    public static bool ChangeAnotherWeapon(int WeaponID)
    {
        if (AttackObj == null || WeaponID==0)
        {
            return false;
        }

        if (AttackObj.GetComponent<CharacterStatus>().MachineData.EquipBag.items[0] != null)
        {
            if (WeaponID == AttackObj.GetComponent<CharacterStatus>().MachineData.EquipBag.items[0].DefId)
            {
                AttackObj.GetComponent<CharacterStatus>().WeaponSelect = AttackObj.GetComponent<CharacterStatus>().MachineData.EquipBag.items[0];         
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Classifies a unit by the name of its parent position object. RobotPos_0-2 and RobotPos_6-8
    /// count as back positions, and any other name returns false. Obj must have a parent, or the
    /// first line throws.
    /// </summary>
    public static bool IsBackPosObj(GameObject Obj)
    {
        GameObject ParentObj = Obj.transform.parent.gameObject;
        if (ParentObj.name == "RobotPos_0" || ParentObj.name == "RobotPos_1" || ParentObj.name == "RobotPos_2" || 
            ParentObj.name == "RobotPos_6" || ParentObj.name == "RobotPos_7" || ParentObj.name == "RobotPos_8")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The integer overload of Random.Range excludes its maximum, so Index runs from 0 to Count-1.
    /// For an empty list, Range(0,0) returns 0 and the guard keeps the previous MyObjBeAttackIndex.
    /// TargetObj is then read from that earlier slot.
    /// </summary>
    public static void RandomFristLineTarget(List<int> FristPlayerList)
    {
         int Index = UnityEngine.Random.Range(0, FristPlayerList.Count);
        if (FristPlayerList.Count > 0)
        {
            MyObjBeAttackIndex = FristPlayerList[Index];   
        }
        TargetObj = AttackPosList[MyObjBeAttackIndex].GetComponent<CameraPos>().MyObj;    
    }

    /// <summary>
    /// Only indices 2, 3 and 6 do anything, and only while IsOpenCamram is on. Cases 2 and 6 hang
    /// the main camera off a follow rig on TargetObj. Case 3 removes both rigs and moves the camera
    /// to the "CameraPath_1" pose.
    /// </summary>
    public static void Set3DCamera(int Index)
    {
        if (!GameGlobal.IsOpenCamram)
        {
            return;
        }

        switch (Index)
        {      
            case 2:  //释放技能前的镜头
                {
                    // The "(Clone)" suffix is the name Unity gives instantiated prefabs. Finding
                    // an existing rig makes a repeated call a no-op, so at most one rig of this
                    // kind is created per call sequence.
                    GameObject PrefabObj = GameObject.Find("FollowNode(Clone)");
                    if (PrefabObj != null)
                    {
                        return;
                    }

                    // The prefab is loaded from Resources on every creation. TargetObj must be
                    // set, because the rig is bound to its transform.
                    PrefabObj = UnityEngine.Object.Instantiate(Resources.Load("Game/Prefab/FollowNode", typeof(GameObject))) as GameObject;
                    Helper.Bind(TargetObj.transform, PrefabObj);
                    // The camera is bound to the rig's first child. The world and local resets
                    // that follow leave it exactly at that child's origin and orientation, so the
                    // child's offset defines the shot.
                    Helper.Bind(PrefabObj.transform.GetChild(0), Camera.main.gameObject);
                    Camera.main.gameObject.transform.position = Vector3.zero;
                    Camera.main.gameObject.transform.rotation = Quaternion.identity;
                    Camera.main.gameObject.transform.localPosition = Vector3.zero;
                    Camera.main.gameObject.transform.localRotation = Quaternion.identity;
                    break;
                }

            case 6:
                {
                    GameObject PrefabObj = GameObject.Find("FollowNode_1(Clone)");

                    if (PrefabObj != null)
                    {
                        return;
                    }

                    PrefabObj = UnityEngine.Object.Instantiate(Resources.Load("Game/Prefab/FollowNode_1", typeof(GameObject))) as GameObject;
                    Helper.Bind(TargetObj.transform, PrefabObj);
                    Helper.Bind(PrefabObj.transform.GetChild(0), Camera.main.gameObject);
                    Camera.main.gameObject.transform.position = Vector3.zero;
                    Camera.main.gameObject.transform.rotation = Quaternion.identity;
                    Camera.main.gameObject.transform.localPosition = Vector3.zero;
                    Camera.main.gameObject.transform.localRotation = Quaternion.identity;
                    break;
                }

            // Case 3 needs "CameraPath_1" in the scene and returns silently without it, leaving
            // any follow rig in place.
            case 3: //看到英雄的镜头
                {
                    GameObject CameraPath = GameObject.Find("CameraPath_1");
                    if (CameraPath == null)
                    {
                        return;
                    }

                    GameObject HeroPrefab = GameObject.Find("FollowNode(Clone)");
                    if (HeroPrefab != null)
                    {
                        // Destroy is deferred to the end of the frame. A GameObject.Find for the
                        // same name later in this frame can still return the rig, and cases 2 and
                        // 6 would then skip creating a new one.
                        UnityEngine.Object.Destroy(HeroPrefab);
                    }

                    GameObject HeroPrefab_1 = GameObject.Find("FollowNode_1(Clone)");
                    if (HeroPrefab_1 != null)
                    {
                        UnityEngine.Object.Destroy(HeroPrefab_1);
                    }

                    // The camera is parented two levels above the path node. Its world position
                    // and rotation are then copied from the node, so it keeps that pose while
                    // following the grandparent.
                    Helper.Bind(CameraPath.transform.parent.parent, Camera.main.gameObject);
                    Camera.main.gameObject.transform.position = CameraPath.transform.position;
                    Camera.main.gameObject.transform.rotation = CameraPath.transform.rotation;
                    break;
                }
        }
    }

    /// <summary>
    /// Clears every occupant's buffs and resets its speed from the base MachineData.Speed. The
    /// early return covers an unset layout. Any non-empty AttackPosList is indexed up to 11, so it
    /// must hold all twelve slots.
    /// </summary>
    public static void ClearAllObjAttribity()
    {
        if (AttackPosList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < 12; i++)
        {
            GameObject MyObj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
            if (MyObj == null)
            {
                continue;
            }

            MyObj.GetComponent<CharacterStatus>().BuffList.Clear();

           
            // ResetMachineRealSpeed is keyed by the machine's _id and given the base speed. Speed
            // changes made by the just-cleared buffs are therefore dropped.
            double MachineSpeed = MyObj.GetComponent<CharacterStatus>().MachineData.Speed;
            ResetMachineRealSpeed(MachineSpeed,MyObj.GetComponent<CharacterStatus>().MachineData._id);       
        }
    }

    /// <summary>
    /// Computes one hit from SkipTestingData rather than CharacterStatus. The result is at least 1
    /// when the ability is a normal AttackHp one and all lookups succeed, and 0 otherwise. The call
    /// is not pure: each call consumes one charge of the attacker's AttackPower and CriticalHit
    /// talent attributes and of the target's defence attribute. It also rolls the random critical
    /// hit and may fire talent triggers.
    /// </summary>
    public static int CalcAllHurtTest(GameObject AttackObj, GameObject TargetObj, int SkillID, AbilityDef curAbilityDef)
    {
        if (!SkillParser.SkillDefInfos.ContainsKey(SkillID))
        {
            return 0;
        }

        // Any ability that is not a plain HP attack (other type, or a state other than Nomal)
        // deals 0 here.
        if (curAbilityDef.curAbilityType == AbilityType.AttackHp && curAbilityDef.curAbilityState == AbilityState.Nomal)
        {
            // A dead target (Hp 0 or below) takes 0, so repeated calls on a defeated unit add
            // nothing.
            if (AttackObj == null || TargetObj == null || TargetObj.GetComponent<SkipTestingData>().Hp <= 0)
            {
                return 0;
            }  
           
            int AttackObjMachineDefID = AttackObj.GetComponent<SkipTestingData>().curData.MachineDefID;
            int BeAttackObjMachineDefID = TargetObj.GetComponent<SkipTestingData>().curData.MachineDefID;

            if (!MachineParser.MachineDefInfos.ContainsKey(AttackObjMachineDefID) || !MachineParser.MachineDefInfos.ContainsKey(BeAttackObjMachineDefID))
            {
                return 0;
            }

            int AttackObjAttackPower = 0;  //进攻方的攻击力
            int BeAttackObjDefPower = 0;   //被进攻方的防御力

            // Base attack comes from the attacker's data combined with the local player's
            // TeamManager. TeamRankAttackPower, as set by AddTeamAttribute, is then added on top.
            AttackObjAttackPower = AttackObj.GetComponent<SkipTestingData>().curData.GetAttack(Hero.playerData.TeamManager);

            AttackObjAttackPower += AttackObj.GetComponent<SkipTestingData>().TeamRankAttackPower;
            // params------------加载进攻者的BUFF增益
            List<SkillAbility> CalcBuffList = AttackObj.GetComponent<SkipTestingData>().curBuff;

            // Each attack buff scales the running total, not the base, so several buffs compound.
            // For example, attack 1000 with a buff of DamageRate 100 and DamageValue 50 gains
            // 1000*100/1000+50 = 150 and becomes 1150. A second identical buff then adds
            // 1150*0.1+50 = 165.
            foreach (SkillAbility ability in CalcBuffList)
            {
                if (ability.curAbilityDef.curAttributeType == AttributeType.AttackPower)
                {
                    int AttackValue = (int)((float)AttackObjAttackPower * ability.curAbilityDef.DamageRate / 1000f + ability.curAbilityDef.DamageValue);
                    AttackObjAttackPower += AttackValue;
                }
            }
            // ---------------------------------------------------------

            // params------------遍历技能，看有没有属性增长        
            List<GameGlobal.TalentData> TalentSkillList = AttackObj.GetComponent<SkipTestingData>().TalentSkillList;
            int AttackTalent = 0;
            // Attack talents add their TalentValue_0 flatly, truncated to int one entry at a time.
            foreach (TalentData data in TalentSkillList)
            {
                if (data.curTalentType == TalentType.AttackPower)
                {
                    AttackTalent += (int)data.TalentValue_0;
                }
            }

            AttackObjAttackPower += AttackTalent;

            // The indexer needs an AttackPower entry in TalentAttributeList. The entry works as a
            // charge counter: while Count is positive, one charge is spent and TalentAbilityValue
            // is added. Once Count reaches 0, the next call zeroes the stored value. The object is
            // changed in place, which these count changes rely on.
            TalentAttributeData Data = AttackObj.GetComponent<SkipTestingData>().TalentAttributeList[AttributeType.AttackPower];
            if (Data.Count > 0)
            {
                Data.Count--;
                AttackObjAttackPower += Data.TalentAbilityValue;
            }
            else
            {
                Data.Count = 0;
                Data.TalentAbilityValue = 0;
            }

            //------------------------------------------------

            // params------------处理血量小于后的属性增长
            int AttackObjCurHp = AttackObj.GetComponent<SkipTestingData>().Hp;
            int AttackObjCurHpTotal = AttackObj.GetComponent<SkipTestingData>().MaxHp;
            int BeAttackObjCurHp = TargetObj.GetComponent<SkipTestingData>().Hp;
            int BeAttackObjCurHpTotal = TargetObj.GetComponent<SkipTestingData>().MaxHp;

            // These percentages divide by MaxHp. A MaxHp of 0 gives a float infinity or NaN, not
            // an exception.
            float MyCurHpPercent = (float)AttackObjCurHp / (float)AttackObjCurHpTotal;
            float OtherCurHpPercent = (float)BeAttackObjCurHp / (float)BeAttackObjCurHpTotal;

            float CurAttackPower = AttackObjAttackPower;
            float Val = 0.0f;
            // Hp-less-than talents fire only when the attacker's HP fraction is strictly lower
            // than the target's. For example, 30/100 against 50/100 triggers them, while equal
            // fractions do not.
            if (MyCurHpPercent < OtherCurHpPercent)
            {
                foreach (TalentData data in TalentSkillList)
                {
                    if (data.curTalentType == TalentType.HpLessThenTrigger)
                    {                   
                        TalentSkillTrigger(data, CurAttackPower, AttackObj, TargetObj,true);                     
                    }
                }
            }

            AttackObjAttackPower += (int)Val;
            //-------------------------------------------------
            


            MachineDef AttackObjMachineDef = MachineParser.MachineDefInfos[BeAttackObjMachineDefID];
            // The MachineDef is looked up with the target's ID. The racial damage block further
            // down therefore branches on the target's machine type.
            SkillDef curSkillDef = SkillParser.SkillDefInfos[SkillID];

            //----------------------加载增加天赋技能数据
            int BeAttackDefAddtionValue = 0;
            // Target talents of type AllDef supply both defence bonuses: TalentValue_0 for
            // physical defence and TalentValue_1 for magic defence.
            int BeAttackDefMagicAddtionValue = 0;

            List<GameGlobal.TalentData> BeAttackTalentSkillList = TargetObj.GetComponent<SkipTestingData>().TalentSkillList;

            foreach (TalentData data in BeAttackTalentSkillList)
            {
                if (data.curTalentType == TalentType.AllDef)
                {
                    BeAttackDefAddtionValue += (int)data.TalentValue_0;
                    BeAttackDefMagicAddtionValue += (int)data.TalentValue_1;
                }
            }
            //------------------------------------------


            //---------------------------------技能伤害类型
            if (curSkillDef.skillDamageType == SkillDamageType.PhysicalDamage)
            {
                //物理伤害
                BeAttackObjDefPower = TargetObj.GetComponent<SkipTestingData>().curData.GetDef(Hero.playerData.TeamManager);
                // Physical skills use GetDef plus TeamRankDef. Every other damage type takes the
                // else branch and uses magic defence.
                BeAttackObjDefPower += TargetObj.GetComponent<SkipTestingData>().TeamRankDef;
                BeAttackObjDefPower += BeAttackDefAddtionValue;

                //-------------加载被进攻者属性
                TalentAttributeData BeAttackObjTalentData = TargetObj.GetComponent<SkipTestingData>().TalentAttributeList[AttributeType.DefPower];
                // This is the same charge counter as on the attacker side, here spent from the
                // target's DefPower entry.
                if (BeAttackObjTalentData.Count > 0)
                {
                    BeAttackObjTalentData.Count--;
                    BeAttackObjDefPower += BeAttackObjTalentData.TalentAbilityValue;
                }
                else
                {
                    BeAttackObjTalentData.Count = 0;
                    BeAttackObjTalentData.TalentAbilityValue = 0;
                }

                // A matching defence buff replaces the total instead of adding to it. Defence 200
                // with DamageRate 1500 and DamageValue 10 becomes 300+10 = 310. A DamageRate of
                // 500 would lower it to 110.
                if (IsHaveBuffAttributeTypeTest(TargetObj, AttributeType.DefPower))
                {
                    SkillAbility Ability = GetAbilityByAttributeTypeTest(TargetObj, AttributeType.DefPower);

                    float UpValue = 0.0f;
                    UpValue = (float)(Ability.curAbilityDef.DamageRate / 1000.0f) * (float)BeAttackObjDefPower;

                    BeAttackObjDefPower = ((int)UpValue + Ability.curAbilityDef.DamageValue);
                }
                //-------------------------------

            }
            else
            {
                // Magic defence follows the same order: base, TeamRankMagicDef, the AllDef talent,
                // the charge counter, then the replacing buff.
                BeAttackObjDefPower = TargetObj.GetComponent<SkipTestingData>().curData.GetDefMagic(Hero.playerData.TeamManager);
                BeAttackObjDefPower += TargetObj.GetComponent<SkipTestingData>().TeamRankMagicDef;
                BeAttackObjDefPower += BeAttackDefMagicAddtionValue;
                //-------------加载被进攻者属性
                TalentAttributeData BeAttackObjTalentData = TargetObj.GetComponent<SkipTestingData>().TalentAttributeList[AttributeType.MagicDefPower];
                if (BeAttackObjTalentData.Count > 0)
                {
                    BeAttackObjTalentData.Count--;
                    BeAttackObjDefPower += BeAttackObjTalentData.TalentAbilityValue;
                }
                else
                {
                    BeAttackObjTalentData.Count = 0;
                    BeAttackObjTalentData.TalentAbilityValue = 0;
                }

                if (IsHaveBuffAttributeTypeTest(TargetObj, AttributeType.MagicDefPower))
                {
                    SkillAbility Ability = GetAbilityByAttributeTypeTest(TargetObj, AttributeType.MagicDefPower);

                    float UpValue = 0.0f;
                    UpValue = (float)(Ability.curAbilityDef.DamageRate / 1000.0f) * (float)BeAttackObjDefPower;

                    BeAttackObjDefPower = ((int)UpValue + Ability.curAbilityDef.DamageValue);
                }
               //-------------------------------
            }
            //-------------------------------------------

            double SkillHp = AttackObjAttackPower * (curAbilityDef.DamageRate / 1000.0f) + curAbilityDef.DamageValue;

            // Raw skill damage is attack*(DamageRate/1000)+DamageValue, worked out just above.
            // Monster scaling applies only when EnterBattleID has a BattleDef and the GameCtrl
            // state is "Battle", "Testing" or "Snatch". "Snatch" also needs IsSnatchMonster.
            string Name = GameObject.FindObjectOfType<GameCtrl>().StateName;
            int curID=0;
            if (BattleParser.BattleDefInfos.ContainsKey(EnterBattleID))
            {
                if (Name == "Battle" || Name == "Testing" || Name == "Snatch")
                {
                    if (Name == "Snatch")
                    {
                        if (IsSnatchMonster && AttackObj.GetComponent<SkipTestingData>().IsMonster)
                        {
                            if (IsGoTestingBattle)
                            {
                                curID = TesingBattleID;
                            }
                            else
                            {
                                curID = EnterBattleID;
                            }

                            // The BattleDef is read with curID, which is TesingBattleID during a
                            // testing battle. The outer check covered only EnterBattleID, so curID
                            // must also be a valid key.
                            BattleDef MyDef = BattleParser.BattleDefInfos[curID];
                            BattleMonster[] MagicList = MyDef.BattleMonsterList;
                            // PosIndex indexes the battle's monster list directly and has to lie
                            // inside that array.
                            int Index = AttackObj.GetComponent<SkipTestingData>().PosIndex;
                            double UpValue = MagicList[Index].MonsterAddAttack;
                            // MonsterAddAttack is a per-mille multiplier. A value of 1500 adds
                            // SkillHp*0.5, so 400 becomes 600. Values of 1000 or less yield zero
                            // or less and are skipped, so this step can raise damage but never
                            // lower it.
                            double MonsterAddAttack = SkillHp * ((UpValue / 1000) - 1.0f);
                            if (MonsterAddAttack > 0)
                            {
                                SkillHp += MonsterAddAttack;
                            }
                        }
                    }
                    else
                    {
                        // The non-Snatch branch is the same monster scaling without the
                        // IsSnatchMonster condition.
                        if (AttackObj.GetComponent<SkipTestingData>().IsMonster)
                        {
                            if (IsGoTestingBattle)
                            {
                                curID = TesingBattleID;
                            }
                            else
                            {
                                curID = EnterBattleID;
                            }

                            BattleDef MyDef = BattleParser.BattleDefInfos[curID];
                            BattleMonster[] MagicList = MyDef.BattleMonsterList;
                            int Index = AttackObj.GetComponent<SkipTestingData>().PosIndex;
                            double UpValue = MagicList[Index].MonsterAddAttack;
                            double MonsterAddAttack = SkillHp * ((UpValue / 1000) - 1.0f);
                            if (MonsterAddAttack > 0)
                            {
                                SkillHp += MonsterAddAttack;
                            }
                        }
                    }
                }
            }

           
            double LastHp = 0.0f;
            // Defence is subtracted flatly and the result may go negative. The floor of 1 is
            // applied only at the very end.
            LastHp = (SkillHp) - BeAttackObjDefPower;

            //--------------处理种族增加的属性
            int RacialDamage = 0;
            // Racial talents scale with the current LastHp. A TalentValue_0 of 0.2 on 300 adds 60.
            // Only the talent type matching the target's machine type counts, and a negative
            // LastHp makes this bonus negative too.
            if (AttackObjMachineDef.machineType == MachineType.Human)
            {
                foreach (TalentData data in TalentSkillList)
                {
                    if (data.curTalentType == TalentType.AddRenDamage)
                    {
                        int TempVal = 0;
                        TempVal = (int)(data.TalentValue_0 * LastHp);
                        RacialDamage += TempVal;
                    }
                }
            }
            else if (AttackObjMachineDef.machineType == MachineType.Demon)
            {
                foreach (TalentData data in TalentSkillList)
                {
                    if (data.curTalentType == TalentType.AddYaoDamage)
                    {
                        int TempVal = 0;
                        TempVal = (int)(data.TalentValue_0 * LastHp);
                        RacialDamage += TempVal;
                    }
                }
            }
            else if (AttackObjMachineDef.machineType == MachineType.Immortal)
            {
                foreach (TalentData data in TalentSkillList)
                {
                    if (data.curTalentType == TalentType.AddXianDamage)
                    {
                        int TempVal = 0;
                        TempVal = (int)(data.TalentValue_0 * LastHp);
                        RacialDamage += TempVal;
                    }
                }
            }
            LastHp += RacialDamage;
            //-------------------

            //----------------------处理暴击效果
            int CriticalRate = AttackObj.GetComponent<SkipTestingData>().curData.GetCriticalRate();
            // The critical rate is an integer percentage built like attack: base plus
            // TeamRankCriticalRate, then compounding CriticalHit buffs.
            CriticalRate += AttackObj.GetComponent<SkipTestingData>().TeamRankCriticalRate;

            //params------------加载进攻方的BUFF增益
            foreach (SkillAbility ability in CalcBuffList)
            {
                if (ability.curAbilityDef.curAttributeType == AttributeType.CriticalHit)
                {
                    int Value = (int)((float)CriticalRate * ability.curAbilityDef.DamageRate / 1000f + ability.curAbilityDef.DamageValue);
                    CriticalRate += Value;
                }
            }

            //params------------加载进攻方天赋技能
            int TempCriticalSkillValue = 0;
            // Critical talents add flat points before the CriticalHit charge counter is spent.
            foreach (TalentData data in TalentSkillList)
            {
                if (data.curTalentType == TalentType.Critical)
                {
                    TempCriticalSkillValue += (int)data.TalentValue_0;
                }
            }
            CriticalRate += TempCriticalSkillValue;
            TalentAttributeData CriticletalentAttributeData = AttackObj.GetComponent<SkipTestingData>().TalentAttributeList[AttributeType.CriticalHit];
    
            if (CriticletalentAttributeData.Count > 0)
            {
                CriticletalentAttributeData.Count--;
                CriticalRate += CriticletalentAttributeData.TalentAbilityValue;
            }
            else
            {
                CriticletalentAttributeData.Count = 0;
                CriticletalentAttributeData.TalentAbilityValue = 0;
            }

            //-------------------------------

            float FloatCriticalVal = 0.0f;
            // Range(0,100) rolls 0-99, and the comparison is inclusive. A rate of 20 therefore
            // crits on 21 of the 100 rolls, and any rate of 99 or more always crits.
            if (UnityEngine.Random.Range(0,100)<=CriticalRate)
            {
                // A crit doubles the damage, and the next line then cuts it by the target's
                // critical-resist percentage. For example, 300 doubles to 600, and a resist of 25
                // leaves 450. CriticalTrigger talents receive that reduced value.
                LastHp *= 2;
                //----------------天赋技能对暴击伤害的减产效果
                LastHp = LastHp * (100 - TargetObj.GetComponent<SkipTestingData>().curData.GetCriticalNotRate()) / 100;
                float CriticalAttackPower = (float)LastHp;
                foreach (TalentData data in TalentSkillList)
                {
                        if (data.curTalentType == TalentType.CriticalTrigger)
                        {
                            TalentSkillTrigger(data, CriticalAttackPower, AttackObj, TargetObj, true);
                        }
                }
                //----------------------------------------   
            }

            // Damage is truncated toward zero and floored at 1, so a hit that reaches this point
            // is never zero or negative.
            int LastHpInt = Mathf.Max(1, (int)LastHp);

            return LastHpInt;
            
        }

        return 0;
    }

    //天赋技能:队伍战斗加成属性.
    public static void AddTeamAttribute()
    {
        // Stays -1 when no formation applies, and the method then returns without granting any
        // bonus.
        int CurTeamKindID=-1;

        List<GameObject> FristLineObjList = new List<GameObject>();
        List<GameObject> SecondLineObjList = new List<GameObject>();

        // Outside PvP, the local team's formation applies to slots 0-5. In PvP, the opponent's
        // formation applies to slots 6-11. Only one side is processed per call.
        if (!IsVsOtherPlayer)
        {
            // The local formation comes from the first TeamDataList entry, so that list must not
            // be empty.
            CurTeamKindID = Hero.playerData.TeamManager.TeamDataList[0].TeamKindID;

            // Resetting first keeps bonuses from an earlier formation from carrying over. Here the
            // reset runs even when the kind check below then returns.
            for (int i = 0; i < 6; i++)
            {
                GameObject curObj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
                if (curObj == null)
                {
                    continue;
                }

                curObj.GetComponent<CharacterStatus>().TeamRankDef = 0;
                curObj.GetComponent<CharacterStatus>().TeamRankAttackPower = 0;
                curObj.GetComponent<CharacterStatus>().TeamRankCriticalRate = 0;
                curObj.GetComponent<CharacterStatus>().TeamRankDodgeRate = 0;
                curObj.GetComponent<CharacterStatus>().TeamRankMagicDef = 0;
            }

            if (CurTeamKindID == -1)
            {
                return;
            }


            // The first three occupied slots of the side (0-2) form the front row and 3-5 the back
            // row. Empty slots are skipped, so a row list can be empty.
            for (int i = 0; i < 6; i++)
            {
                GameObject curObj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
                if (curObj == null)
                {
                    continue;
                }

                if (i < 3)
                {
                    FristLineObjList.Add(curObj);
                }
                else
                {
                    SecondLineObjList.Add(curObj);
                }
            }
        }
        else
        {
            // In PvP the kind check comes before the reset. On -1, slots 6-11 keep whatever
            // TeamRank values they already had.
            CurTeamKindID = GetOtherPlayerTeamKindID();
            if (CurTeamKindID == -1)
            {
              return;
            }


            for (int i = 6; i < 12; i++)
            {
                GameObject curObj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
                if (curObj == null)
                {
                    continue;
                }

                curObj.GetComponent<CharacterStatus>().TeamRankDef = 0;
                curObj.GetComponent<CharacterStatus>().TeamRankAttackPower = 0;
                curObj.GetComponent<CharacterStatus>().TeamRankCriticalRate = 0;
                curObj.GetComponent<CharacterStatus>().TeamRankDodgeRate = 0;
                curObj.GetComponent<CharacterStatus>().TeamRankMagicDef = 0;
                
            }

            // Slots 6-8 are the opponent's front row and 9-11 its back row, mirroring the 0-2/3-5
            // split above.
            for (int i = 6; i < 12; i++)
            {
                GameObject curObj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
                if (curObj == null)
                {
                    continue;
                }

                if (i < 9)//6是FristPos的开始，反正9就是SecondPos的开始.
                {
                    FristLineObjList.Add(curObj);
                }
                else
                {
                    SecondLineObjList.Add(curObj);
                }
            }
        }
     

        // Kinds n and n+6 grant the same bonuses, so kinds 0-11 from either source map onto six
        // bonus tables. An unknown kind matches no case and leaves the values just reset at zero.
        switch (CurTeamKindID)
        {
            case 0:  //前排闪避+15% 后排攻击力+20%
            case 6:   //前排闪避+15% 后排攻击力+20%
                {
                    foreach (GameObject Obj in FristLineObjList)
                    {
                        int MyDodgeRate= Obj.GetComponent<CharacterStatus>().MachineData.GetDodgeRate();
                        // Bonuses are truncated percentages of the unit's own stat. Dodge 40 at
                        // 15% gives 6, and dodge 6 gives 0.
                        double Val = (float)MyDodgeRate*0.15;
                        Obj.GetComponent<CharacterStatus>().TeamRankDodgeRate = (int)Val;
                    }

                    foreach (GameObject Obj in SecondLineObjList)
                    {
                        int MyAttackValue = Obj.GetComponent<CharacterStatus>().MachineData.GetAttack(Hero.playerData.TeamManager);
                        double Val = (float)MyAttackValue * 0.2;
                        Obj.GetComponent<CharacterStatus>().TeamRankAttackPower=(int)Val;
                    }
                }
                break;

            case 1:   //血量+30% 后排攻击力+10%
            case 7:   //血量+30% 后排攻击力+10%
                {
                    // HP kinds change HP and MaxHP directly, not a TeamRank field. The reset above
                    // does not undo them, so a second call raises the already raised values again.
                    foreach (GameObject Obj in FristLineObjList)
                    {
                        int MyHp = Obj.GetComponent<CharacterStatus>().HP;
                        double Val = (float)MyHp * 0.3;
                        // For example, 1000 HP gains 300, giving HP 1300 and MaxHP 1300. Damage
                        // already taken lowers the base, since the bonus comes from current HP.
                        Obj.GetComponent<CharacterStatus>().HP += (int)Val;
                        Obj.GetComponent<CharacterStatus>().MaxHP += (int)Val;
                    }

                    foreach (GameObject Obj in SecondLineObjList)
                    {
                        int MyAttackValue = Obj.GetComponent<CharacterStatus>().MachineData.GetAttack(Hero.playerData.TeamManager);
                        double Val = (float)MyAttackValue * 0.1;
                        Obj.GetComponent<CharacterStatus>().TeamRankAttackPower = (int)Val;
                    }
                }
                break;

            case 2:   //前排进攻力+20  后排进攻力+20
            case 8:    //前排进攻力+20  后排进攻力+20
                {
                    // This kind gives both rows 20% attack. The whole TeamRankAttackPower is
                    // assigned, not added.
                    foreach (GameObject Obj in FristLineObjList)
                    {
                        int MyAttackValue = Obj.GetComponent<CharacterStatus>().MachineData.GetAttack(Hero.playerData.TeamManager);
                        double Val = (float)MyAttackValue * 0.2;
                        Obj.GetComponent<CharacterStatus>().TeamRankAttackPower=(int)Val;
                    }

                    foreach (GameObject Obj in SecondLineObjList)
                    {
                        int MyAttackValue = Obj.GetComponent<CharacterStatus>().MachineData.GetAttack(Hero.playerData.TeamManager);
                        double Val = (float)MyAttackValue * 0.2;
                        Obj.GetComponent<CharacterStatus>().TeamRankAttackPower = (int)Val;
                    }
                }
                break;

            case 3:   //前排防御力+30%  后排进攻力+15%
            case 9:     //前排防御力+30%  后排进攻力+15%
                {
                    // Physical and magic defence are each raised by 30% of their own value and
                    // stored separately. CalcAllHurtTest picks one of them by skill damage type.
                    foreach (GameObject Obj in FristLineObjList)
                    {
                        int MyDefValue = Obj.GetComponent<CharacterStatus>().MachineData.GetDef(Hero.playerData.TeamManager);
                        double Val = (float)MyDefValue * 0.3;

                        int MyMagicDefValue = Obj.GetComponent<CharacterStatus>().MachineData.GetDefMagic(Hero.playerData.TeamManager);
                        double Val1 = (float)MyMagicDefValue * 0.3;


                        Obj.GetComponent<CharacterStatus>().TeamRankDef = (int)Val;
                        Obj.GetComponent<CharacterStatus>().TeamRankMagicDef = (int)Val1;
                    }
                        foreach (GameObject Obj in SecondLineObjList)
                        {
                            int MyAttackValue = Obj.GetComponent<CharacterStatus>().MachineData.GetAttack(Hero.playerData.TeamManager);
                            double Val = (float)MyAttackValue * 0.15;
                            Obj.GetComponent<CharacterStatus>().TeamRankAttackPower = (int)Val;
                        }
                }
                break;

            case 4: //前排血量+10%  后排进攻力+30%
            case 10:  //前排血量+10%  后排进攻力+30%
                {
                    // This is the same in-place HP increase as kinds 1 and 7, at 10%.
                    foreach (GameObject Obj in FristLineObjList)
                    {
                        int MyHp = Obj.GetComponent<CharacterStatus>().HP;
                        double Val = (float)MyHp * 0.1;

                        
                        Obj.GetComponent<CharacterStatus>().HP += (int)Val;
                        Obj.GetComponent<CharacterStatus>().MaxHP += (int)Val;
                    }

                    foreach (GameObject Obj in SecondLineObjList)
                    {
                        int MyAttackValue = Obj.GetComponent<CharacterStatus>().MachineData.GetAttack(Hero.playerData.TeamManager);
                        double Val = (float)MyAttackValue * 0.3;
                        Obj.GetComponent<CharacterStatus>().TeamRankAttackPower = (int)Val;
                    }
                }
                break;

            case 5:    
            case 11:
                {
                    // The front row gets 20% of each defence type.
                    foreach (GameObject Obj in FristLineObjList)
                    {
                        int MyDefValue = Obj.GetComponent<CharacterStatus>().MachineData.GetDef(Hero.playerData.TeamManager);
                        double Val = (float)MyDefValue * 0.2;


                        int MyDefMagicValue = Obj.GetComponent<CharacterStatus>().MachineData.GetDefMagic(Hero.playerData.TeamManager);
                        double Val1 = (float)MyDefMagicValue * 0.2;

                        Obj.GetComponent<CharacterStatus>().TeamRankDef = (int)Val;
                        Obj.GetComponent<CharacterStatus>().TeamRankMagicDef = (int)Val1;
                    }

                    foreach (GameObject Obj in SecondLineObjList)
                    {
                        // Kind 5 gives the back row a crit rate bonus.
                        int MyAttackValue = Obj.GetComponent<CharacterStatus>().MachineData.GetCriticalRate();
                        double Val = (float)MyAttackValue * 0.2;
                        Obj.GetComponent<CharacterStatus>().TeamRankCriticalRate = (int)Val;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Maps the first four entries of OtherMachinePosList to a formation kind by exact, ordered
    /// match against twelve fixed slot patterns. Any entries after the fourth are ignored. A list
    /// shorter than four, or a pattern not listed, gives -1.
    /// </summary>
    public static int GetOtherPlayerTeamKindID()
    {
        if (OtherMachinePosList.Count < 4)
        {
            return -1;
        }
        //判断队伍类型
        if (OtherMachinePosList[0] == 0 && OtherMachinePosList[1] == 2 &&OtherMachinePosList[2] == 3 && OtherMachinePosList[3] ==4)  //队伍类型0
        {
          // For example, the sequence 0,2,3,4 is kind 0. The same slots in another order, such as
          // 2,0,3,4, match no pattern.
          return 0;
        }
        else if (OtherMachinePosList[0] == 0 && OtherMachinePosList[1] == 3 && OtherMachinePosList[2] == 4 && OtherMachinePosList[3] == 5) //队伍类型1
        {
          return 1;
        }
        else if (OtherMachinePosList[0] == 1 && OtherMachinePosList[1] == 3 && OtherMachinePosList[2] == 4 && OtherMachinePosList[3] == 5) //队伍类型2
        {
           return 2;
        }
        else if (OtherMachinePosList[0] == 0 && OtherMachinePosList[1] == 1 && OtherMachinePosList[2] == 3 && OtherMachinePosList[3] == 5) //队伍类型3
        {
            return 3;
        }
        else if (OtherMachinePosList[0] == 0 && OtherMachinePosList[1] == 1 && OtherMachinePosList[2] == 2 && OtherMachinePosList[3] == 3) //队伍类型4
        {
          return 4;
        }
        else if (OtherMachinePosList[0] == 0 && OtherMachinePosList[1] == 1 && OtherMachinePosList[2] == 4 && OtherMachinePosList[3] == 5) //队伍类型5
        {
            return 5;
        }
        else if (OtherMachinePosList[0] == 0 && OtherMachinePosList[1] == 2 && OtherMachinePosList[2] == 4 && OtherMachinePosList[3] == 5) //队伍类型6
        {
          return 6;
        }
        else if (OtherMachinePosList[0] == 2 && OtherMachinePosList[1] == 3 && OtherMachinePosList[2] == 4 && OtherMachinePosList[3] == 5) //队伍类型7
        {
            return 7;
        }
        else if (OtherMachinePosList[0] == 0 && OtherMachinePosList[1] == 1 && OtherMachinePosList[2] == 2 && OtherMachinePosList[3] == 4) //队伍类型8
        {
          return 8;
        }
        else if (OtherMachinePosList[0] == 1 && OtherMachinePosList[1] == 2 && OtherMachinePosList[2] == 3 && OtherMachinePosList[3] == 5) //队伍类型9
        {
            return 9;
        }
        else if (OtherMachinePosList[0] == 0 && OtherMachinePosList[1] == 1 && OtherMachinePosList[2] == 2 && OtherMachinePosList[3] == 5) //队伍10
        {
            return 10;
        }
        else if (OtherMachinePosList[0] == 1 && OtherMachinePosList[1] == 2 && OtherMachinePosList[2] == 3 && OtherMachinePosList[3] == 4) //队伍11
        {
          return 11;
        }

        // A return of -1 makes AddTeamAttribute skip the opponent's bonuses.
        return -1;
    }
}
