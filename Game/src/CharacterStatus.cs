/*
 * Keeps one combatant's battle state on a Unity GameObject and reacts to animation events to run a
 * turn-based battle through the shared GameGlobal state. Methods such as SkillEffect, SkillHit,
 * ShootEvent, AttackEvent, JumpEvent and DeadEvent mostly act on GameGlobal.AttackObj and
 * GameGlobal.TargetObj rather than on this object. They look up machine and skill definitions in
 * MachineParser and SkillParser, spawn effects from asset bundles under the persistent data path,
 * apply damage through GameGlobal.DoSkill, and move the battle on with GameGlobal.SetGameState.
 * Hits land in ApplayDamageByIndex, which changes the damage through talents, updates HP and MP on
 * both sides, and calls Dead when HP reaches zero. Animator booleans set through SetAnimation
 * carry each step between clips, and InitHUD must run before any floating text is shown.
 */
using System.Collections.Generic;
using Robot;
using UnityEngine;
public class CharacterStatus : MonoBehaviour
{
    /// <summary>
    /// Starts at -1 until assigned. AttackEvent compares the attacker's value with each
    /// MachineIndex in the current team's TeamPosList when one of its targets dies.
    /// </summary>
    public int HeroMachineIndex = -1;
    public int MachineIndex = -1;
    public int ChangePosMachineIndex = -1;
    public string Name = string.Empty;
    /// <summary>
    /// IsDead treats any HP at or below zero as dead. EquipAllItem rebuilds HP and MaxHP from
    /// equipment, and ApplayDamageByIndex clamps HP to 0 on a killing hit.
    /// </summary>
    public int HP = 200;
    /// <summary>
    /// ApplayDamageByIndex divides by MaxHP in float arithmetic to get HP ratios. A MaxHP of zero
    /// gives infinity or NaN there instead of throwing.
    /// </summary>
    public int MaxHP = 200;
    /// <summary>
    /// Works as rage. A basic Distance_Attack adds 30, capped at 100. Each hit taken through
    /// ApplayDamageByIndex adds 25 to the attacker and 20 to the target, capped at 200. Outside
    /// skill test mode, SkillEffect and SkillHit need at least 100 to go ahead.
    /// </summary>
    public int MP = 0;
    public int SP = 10;
    public Common.NpcType npcType;//怪物类型
    public int SPmax = 10;
    public int HPmax = 10;
    public int MinDamage = 1;
    public int MaxDamage = 1;
    public int Defend = 1;
    public int HPregen = 1;
    public int SPregen = 1;
    public int ObjKey = 0; //ItemArea
    /// <summary>
    /// The team number separates the player side (1) from the NPC side (2).
    /// </summary>
    public int team = 1;//   1代表 玩家队 2代表NPC队

    public bool IsCanMove = true;//是否可以触发攻击事件
    /// <summary>
    /// Starts as the unknown body part until a weapon position is chosen.
    /// </summary>
    public int SelectWeaponPos = (int)BodyPartType.BodyPartType_Unknow;
    [HideInInspector]
    public ItemData WeaponSelect = null;
    public int MonsterSelectWeaponDefID = 0;

    /// <summary>
    /// SkillEffect and SkillHit read this from the attacker, not from this object. SkillHit resets
    /// it to 0 after the skill resolves.
    /// </summary>
    public int SelectSKill = 0;
    public GameObject MyObjArrow;
    public bool RoundEnd = false;//回合结束
    [HideInInspector]
    public List<AItype> AITypeList = new List<AItype>();
    /// <summary>
    /// While set, ApplayDamageByIndex scales the HP loss by 0.9 and then truncates toward zero. For
    /// example, -55 becomes -49.5, which becomes -49.
    /// </summary>
    public bool IsDefState = false;  //防御状态
    public Vector3 ProtectedPos = new Vector3(0, 0, 0);
    public int ProtegerID = 0;
    public GameObject InterveneObj = null;
    public bool IsIntervening = false; //协防中的物体
    public int InterveneSkillID = 0;
    public int InterveneNum = 0; //协防次数
    public bool ProtectedObjIng = false;  //被保护角色当前状态

    private Vector3 velocityDamage;

    private float lastRegen = 0.0f;


    public MachineData MachineData = new MachineData();

    /// <summary>
    /// Scales the forward-plus-up direction vector passed along with damage. With the default 200,
    /// a unit forward and up give a vector of length about 283.
    /// </summary>
    public int Force = 200;

    private Color DefaultColor = new Color(0.8f, 0.8f, 0.8f);

    /// <summary>
    /// On a killing hit, ApplayDamageByIndex calls TestRemove on every entry and then clears the
    /// list.
    /// </summary>
    public List<SkillAbility> BuffList = new List<SkillAbility>();

    public bool IsShowDeathEffect = true;//死亡后是否显示物体

    public GameObject FloatingText;

    //复活恢复血量
    public bool IsReliveBody = false;

    /// <summary>
    /// Filled by InitHUD from the first HUD prefab. It carries normal damage numbers.
    /// </summary>
    HUDText mText;
    /// <summary>
    /// Filled by InitHUD from the second HUD prefab. It carries critical hits, counterattack crits
    /// and miss text.
    /// </summary>
    HUDText mTextBig;
    GameObject child;
    GameObject childBig;

    //血量是否小于10%
    public bool IsDHPover = false;
    //天赋技能
    public List<GameGlobal.TalentData> TalentSkillList = new List<GameGlobal.TalentData>();
    //记录用过没有的属性
    public Dictionary<AttributeType, GameGlobal.TalentAttributeData> TalentAttributeList = new Dictionary<AttributeType, GameGlobal.TalentAttributeData>();
    /// <summary>
    /// Resets ten talent attribute entries to zero count and zero value each time the component is
    /// enabled. The indexer overwrites existing keys instead of throwing on duplicates, so enabling
    /// the component again does not fail.
    /// </summary>
    public void OnEnable()
    {
        GameGlobal.TalentAttributeData tda;
        tda = new GameGlobal.TalentAttributeData();
        tda.Count = 0;
        tda.TalentAbilityValue = 0;
        TalentAttributeList[AttributeType.MagicAttackPower] = tda;//魔法
        TalentAttributeList[AttributeType.AddRange] = tda;
        TalentAttributeList[AttributeType.AttackPower] = tda;//单手
        TalentAttributeList[AttributeType.AttackPower_TwoHand] = tda;//双手
        TalentAttributeList[AttributeType.CriticalRate] = tda;//暴击率
        TalentAttributeList[AttributeType.Defend] = tda;//防御
        TalentAttributeList[AttributeType.DodgeRate] = tda;//闪避
        TalentAttributeList[AttributeType.MagicDef] = tda;//魔防
        TalentAttributeList[AttributeType.AttackRate] = tda;//命中
        TalentAttributeList[AttributeType.CureUp] = tda;//治疗
    }
    //主角攻击后有几率让附属角色也攻击
    public float AddOneHandRate_BeiDong = 0;
    public float AddDoubleHandRate_BeiDong = 0;
    public float AddRangeRate_BeiDong = 0;
    public float AddFanjiRate_BeiDong = 0;
    /// <summary>
    /// An object with MaigcFlayPath and a BoxCollider. ApplayDamageByIndex enables it through
    /// GameGlobal.MagicItemCanUse when its trigger condition is met, and Dead turns off its
    /// collider.
    /// </summary>
    public GameObject MagicItem;
    public GameObject Hp_bar;

    /// <summary>
    /// Set by other code. The methods here never change it.
    /// </summary>
    public bool IsAttackEnd = false;
    public bool IsUseSkill = false;
    public GameObject Hudtxt;
    public GameObject Hudtxtbig;

    //世界战力
    public int TeamRankDodgeRate = 0;
    public int TeamRankAttackPower = 0;
    public int TeamRankDef = 0;
    public int TeamRankMagicDef = 0;
    public int TeamRankCriticalRate = 0;

    /// <summary>
    /// ApplayDamageByIndex sets this on the attacker at its first hit. FirstAttack talents
    /// therefore apply only once while the flag stays true.
    /// </summary>
    public bool IsFirstAttack = false;

    /// <summary>
    /// Animation event at the end of the victory clip. It clears the Victory flag on this Animator.
    /// </summary>
    public void VictoryEnd()
    {
        SetAnimation("Victory", false);
    }

    /// <summary>
    /// Animation event at the end of the failure clip. It clears the Failure flag.
    /// </summary>
    public void FailureEnd()
    {
        SetAnimation("Failure", false);
    }
    /// <summary>
    /// Animation event for the cast frame of a skill. It acts on GameGlobal.AttackObj. Outside
    /// skill test mode it first checks for the end of the battle, then requires at least 100 rage.
    /// It then resolves the target and the definitions. Remote skills spawn either one projectile
    /// per target or a begin effect that resolves the hit later, and melee skills only reset the
    /// camera here. Each early return leaves the game state unchanged, except the rage check, which
    /// moves to the next player.
    /// </summary>
    public void SkillEffect()
    {

        if (!GameGlobal.IsTestSkill())
        {
            // Battle-end checks run before anything else, so a skill never fires once one side is
            // wiped out. A player wipe is a loss, and an enemy wipe outside test battles is a win.
            if (GameGlobal.IsPlayerAllDead())
            {
                GameGlobal.ResetCameraPos();
                GameGlobal.BattleLose();
                return;
            }
            else
                if (GameGlobal.IsTargetAllDead() && !GameGlobal.IsGoTestingBattle)
                {
                    GameGlobal.ResetCameraPos();
                    GameGlobal.BattleWin();
                    return;
                }
                else
                    if (GameGlobal.IsGoTestingBattle)  //测试战斗结束 如果回合大于最大回合数，则战斗结束
                    {
                        // Test battles are scored as a win once the round counter equals 30
                        // exactly, or once the test battle ID passes the limit for its testing
                        // type.
                        int curRound = GameGlobal.BattleRound;
                        //GameGlobal.TestingType 0测试怪物战斗 1测试爬塔战斗
                        if (GameGlobal.TestingType == 1)
                        {
                            if (GameGlobal.TesingBattleID > 100119 || curRound == 30)
                            {
                                GameGlobal.ResetCameraPos();
                                GameGlobal.BattleWin();
                                return;
                            }
                        }
                        else
                        {
                            if (GameGlobal.TesingBattleID > 101029 || curRound == 30)
                            {
                                GameGlobal.ResetCameraPos();
                                GameGlobal.BattleWin();
                                return;
                            }
                        }
                    }
            //大招
            {
                // A skill cast with under 100 rage is cancelled. The SkillAction flag is cleared
                // and, unless the battle is being skipped, the turn passes on.
                if (GameGlobal.AttackObj.GetComponent<CharacterStatus>().MP < 100)
                {
                    GameGlobal.ResetCameraPos();
                    GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("SkillAction", false);
                    if (!GameGlobal.IsSkipBattle)
                    {
                        GameGlobal.SetGameState("TurnNextPlayer");
                    }
                    return;
                }
            }
        }


        // With no attacker set, the method returns without touching the game state.
        if (GameGlobal.AttackObj == null)
        {
            return;
        }

        if (GameGlobal.TargetObj == null)
        {
            // When no target was chosen, the attacker's default target is looked up. The check
            // below handles the case where none is found.
            GameGlobal.TargetObj = GameGlobal.FindTargetObj(GameGlobal.AttackObj);
        }

        // The machine lookup only acts as a guard. An attacker whose MachineDefID is unknown makes
        // the skill do nothing.
        if (!MachineParser.MachineDefInfos.ContainsKey(GameGlobal.AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID))
        {
            return;
        }

        MachineDef md = MachineParser.MachineDefInfos[GameGlobal.AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID];

        int SkillID = GameGlobal.AttackObj.GetComponent<CharacterStatus>().SelectSKill;
        if (!SkillParser.SkillDefInfos.ContainsKey(SkillID))
        {
            return;
        }
        SkillDef sd = SkillParser.SkillDefInfos[SkillID];
        GameGlobal.AttackObj.GetComponent<CharacterStatus>().IsUseSkill = false;
        // Requires the attacker to sit under a parent that has a CameraPos. Its IsAI flag tells AI
        // turns from player turns.
        bool IsAI = GameGlobal.AttackObj.transform.parent.GetComponent<CameraPos>().IsAI;
        // Still having no target after the lookup cancels the skill animation and reports the
        // condition through GameGlobal.Remind.
        if (GameGlobal.TargetObj == null)
        {
            GameGlobal.ResetCameraPos();
            GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("SkillAction", false);
            GameGlobal.Remind("GameGlobal.TargetObj == null");
            return;
        }
        // Only remote skills spawn their effects from this event.
        if (sd.skillAttackType == SkillAttackType.SkillAttackType_Remote)
        {
            if (!IsAI)
            {
                var stateName = GameObject.FindObjectOfType<GameCtrl>().StateName;
                // The camera is reset only for a player-controlled attacker at normal battle
                // speed, and not while the GameCtrl state is TestSkill.
                if (stateName != "TestSkill" && GameGlobal.BattleSpeed == 1)
                {
                    GameGlobal.ResetCameraPos();
                }
            }

            // The first ability definition's target type decides who the skill hits, so
            // AbilityDefList must have at least one entry.
            AbilityDef abilityDef = sd.AbilityDefList[0];
            List<GameObject> listSkillTarget = GameGlobal.FindSkillTargets(SkillID, abilityDef.curAbilityTargetType, GameGlobal.AttackObj, GameGlobal.TargetObj);

            // "0" in skill data means no prefab. A fly prefab takes precedence over a begin
            // prefab.
            if (sd.SkillPrefab_Fly != "0")
            {
                // Bundles are read straight from disk as persistentDataPath/name.assetbundle. For
                // example, a fly prefab named X loads from persistentDataPath/X.assetbundle.
                string FlyEffectPath = Application.persistentDataPath + "/" + sd.SkillPrefab_Fly + ".assetbundle";
                AssetBundle FlyEffectAssetBundle = AssetBundle.CreateFromFile(FlyEffectPath);

                // With two or more targets, one projectile is spawned per listed target and marked
                // IsManyTarget. Otherwise a single projectile goes to GameGlobal.TargetObj, even
                // when the target list is empty.
                if (listSkillTarget.Count > 1)
                {
                    foreach (GameObject t in listSkillTarget)
                    {
                        GameObject FlySkillEffect = Instantiate(FlyEffectAssetBundle.mainAsset) as GameObject;
                        GameObject.FindObjectOfType<UiCtrl>().FlyEffctList.Add(FlySkillEffect);

                        GameObject WeaponSlot = Common.Helper.FindChild(GameGlobal.AttackObj, "WeaponSlot");
                        // If the attacker has no WeaponSlot, the projectile is still created and
                        // registered with UiCtrl, but it gets no position, target or skill.
                        if (WeaponSlot != null)
                        {
                            FlySkillEffect.transform.position = WeaponSlot.transform.position;
                            FlySkillEffect.GetComponent<SkillFlyPath>().target = t;
                            FlySkillEffect.GetComponent<SkillFlyPath>().IsManyTarget = true;
                            FlySkillEffect.GetComponent<SkillFlyPath>().SkillID = GameGlobal.AttackObj.GetComponent<CharacterStatus>().SelectSKill;
                            GameObject EffectSlot = Common.Helper.FindChild(t, "EffectSlot");
                            // Projectiles aim at the target's EffectSlot child when it exists, and
                            // at the target's root position otherwise.
                            if (EffectSlot != null)
                            {
                                FlySkillEffect.GetComponent<SkillFlyPath>().targetPos = EffectSlot.transform.position;
                            }
                            else
                            {
                                FlySkillEffect.GetComponent<SkillFlyPath>().targetPos = t.transform.position;
                            }
                        }
                    }
                }
                else
                {
                    GameObject FlySkillEffect = Instantiate(FlyEffectAssetBundle.mainAsset) as GameObject;
                    GameObject.FindObjectOfType<UiCtrl>().FlyEffctList.Add(FlySkillEffect);

                    GameObject WeaponSlot = Common.Helper.FindChild(GameGlobal.AttackObj, "WeaponSlot");
                    if (WeaponSlot != null)
                    {
                        FlySkillEffect.transform.position = WeaponSlot.transform.position;
                        FlySkillEffect.GetComponent<SkillFlyPath>().target = GameGlobal.TargetObj;
                        FlySkillEffect.GetComponent<SkillFlyPath>().SkillID = GameGlobal.AttackObj.GetComponent<CharacterStatus>().SelectSKill;
                        GameObject EffectSlot = Common.Helper.FindChild(GameGlobal.TargetObj, "EffectSlot");
                        if (EffectSlot != null)
                        {
                            FlySkillEffect.GetComponent<SkillFlyPath>().targetPos = EffectSlot.transform.position;
                        }
                        else
                        {
                            FlySkillEffect.GetComponent<SkillFlyPath>().targetPos = GameGlobal.TargetObj.transform.position;
                        }
                    }
                }
                // Unload(false) frees the bundle's loaded data but keeps the instances already
                // created from its main asset.
                FlyEffectAssetBundle.Unload(false);
            }
            else
            {
                // This is the same entry as sd, because SelectSKill has not changed since sd was
                // read.
                SkillDef skilldef = SkillParser.SkillDefInfos[GameGlobal.AttackObj.GetComponent<CharacterStatus>().SelectSKill];

                if (skilldef.SkillPrefab_Begin != "0")
                {
                    string path = Application.persistentDataPath + "/" + sd.SkillPrefab_Begin + ".assetbundle";
                    AssetBundle assetBundle = AssetBundle.CreateFromFile(path);
                    GameObject m_go = Instantiate(assetBundle.mainAsset) as GameObject;

                    // FindObjectOfType returns the first active EffectEvent anywhere in the scene.
                    // That component receives the skill ID below.
                    EffectEvent me = GameObject.FindObjectOfType<EffectEvent>();
                    if (me == null)
                    {
                        return;
                    }
                    // The skill's targets, not effects, are added to UiCtrl.FlyEffctList here.
                    foreach (GameObject t in listSkillTarget)
                    {
                        GameObject.FindObjectOfType<UiCtrl>().FlyEffctList.Add(t);
                    }
                    me.SkillID = GameGlobal.AttackObj.GetComponent<CharacterStatus>().SelectSKill;

                    if (!GameGlobal.IsSoundEffect)
                    {
                        m_go.GetComponent<AudioSource>().enabled = false;
                    }
                    // EffectNum is reset to 0 before SetEffectPos places the begin effect on the
                    // attacker.
                    GameGlobal.EffectNum = 0;
                    GameGlobal.SetEffectPos(m_go, GameGlobal.AttackObj, GameGlobal.AttackObj, true);
                    assetBundle.Unload(false);
                }
            }
        }

        else
        {
            GameGlobal.ResetCameraPos();
        }
    }

    /// <summary>
    /// Animation event that resolves a skill hit directly. It runs only for skills with neither a
    /// begin prefab nor a fly prefab, because those go through the effect flow that SkillEffect
    /// starts. After GameGlobal.DoSkill it clears the skill animation and selection. A
    /// remote-distance skill then sends the attacker back to its position, and any other skill
    /// passes the turn unless the battle is being skipped.
    /// </summary>
    public void SkillHit()
    {

        int SkillID = GameGlobal.AttackObj.GetComponent<CharacterStatus>().SelectSKill;
        if (!SkillParser.SkillDefInfos.ContainsKey(SkillID))
        {
            return;
        }
        SkillDef sd = SkillParser.SkillDefInfos[SkillID];

        if (sd.SkillPrefab_Begin != "0") //有开始特效不执行
        {
            return;
        }
        if (!GameGlobal.IsTestSkill())
        {
            // No damage is applied once either side is wiped out, and the game state is left for
            // SkillEffect's end-of-battle handling.
            if (GameGlobal.IsPlayerAllDead() || GameGlobal.IsTargetAllDead())
            {
                return;
            }
            //大招
            {
                // Same 100-rage requirement as SkillEffect, so a cancelled cast never deals
                // damage.
                if (GameGlobal.AttackObj.GetComponent<CharacterStatus>().MP < 100)
                {
                    return;
                }
            }
        }

        if (GameGlobal.AttackObj == null || GameGlobal.TargetObj == null)
        {
            return;
        }


        if (!MachineParser.MachineDefInfos.ContainsKey(GameGlobal.AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID))
        {
            return;
        }

        MachineDef md = MachineParser.MachineDefInfos[GameGlobal.AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID];

        if (sd.SkillPrefab_Fly != "0") //有飞行特效不执行
        {
            return;
        }
        GameGlobal.DoSkill(SkillID, GameGlobal.AttackObj, GameGlobal.TargetObj, false, true);
        GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("SkillAction", false);
        // Clears the selection so the attacker's next action does not reuse this skill.
        GameGlobal.AttackObj.GetComponent<CharacterStatus>().SelectSKill = 0;

        if (!SkillParser.SkillDefInfos.ContainsKey(SkillID))
        {
            return;
        }
        SkillDef skilldef = SkillParser.SkillDefInfos[SkillID];

        // The remote distance type returns the attacker to its original spot. All other types move
        // straight to the next player.
        switch (skilldef.skillDistanceType)
        {
            case SkillDistanceType.SkillDistanceType_Remote:
                GameGlobal.SetGameState("BackOriginalPos");
                break;
            default:
                if (!GameGlobal.IsSkipBattle)
                {
                    GameGlobal.SetGameState("TurnNextPlayer");
                }
                break;
        }
    }

    /// <summary>
    /// Animation event at the end of a skill clip. It clears the attacker's SkillAction flag.
    /// </summary>
    public void SkillEndEvent()
    {
        if (GameGlobal.AttackObj == null)
        {
            return;
        }
        GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("SkillAction", false);
    }

    /// <summary>
    /// Creates the two floating-text widgets. Each prefab is loaded from Resources, and
    /// NGUITools.AddChild places an instance under HUDRoot.go. A UIFollowTarget on that instance
    /// keeps it over this transform as seen by the main camera.
    /// </summary>
    public void InitHUD()
    {
        if (HUDRoot.go == null)
        {
            // Destroy(this) removes only this component, not the GameObject. Without a HUD root,
            // the floating-text methods would have no HUDText to write to.
            Destroy(this);
            return;
        }

        GameObject hudtext = (GameObject)GameObject.Instantiate(Resources.Load(GameGlobal.GamePrefabPath + "FloatingText/HUDText", typeof(GameObject)));

        Hudtxt = hudtext;
        child = NGUITools.AddChild(HUDRoot.go, hudtext);
        mText = child.GetComponentInChildren<HUDText>();
        child.AddComponent<UIFollowTarget>().target = this.transform;
        child.GetComponent<UIFollowTarget>().gameCamera = Camera.main;

        GameObject hudtextbig = (GameObject)GameObject.Instantiate(Resources.Load(GameGlobal.GamePrefabPath + "FloatingText/HUDTextBig", typeof(GameObject)));
        Hudtxtbig = hudtextbig;
        childBig = NGUITools.AddChild(HUDRoot.go, hudtextbig);
        mTextBig = childBig.GetComponentInChildren<HUDText>();
        childBig.AddComponent<UIFollowTarget>().target = this.transform;
        childBig.GetComponent<UIFollowTarget>().gameCamera = Camera.main;
    }

    /// <summary>
    /// Animation event in the idle state. A revived character first clears its Hurt flag. A stunned
    /// character whose HP is already zero is switched to its death animation.
    /// </summary>
    public void Idle()
    {
        if (IsReliveBody)
        {
            SetAnimation("Hurt", false);
            IsReliveBody = false;
        }
        if (GameGlobal.IsHaveBuffState(this.gameObject, AbilityState.AbilityState_XuanYun))
        {
            if (HP <= 0)
            {
                SetAnimation("Dead", true);
            }
        }
    }

    /// <summary>
    /// Hit-frame event of a basic attack. It uses this object's A_Attack_03 flag and WeaponSlot,
    /// but the attacker's machine and basic skill (InitSkillID[0]). A Distance_Attack skill
    /// resolves at once through AttackEvent and grants rage. Otherwise the attack fires
    /// projectiles, spawns a begin effect, or applies damage directly and passes the turn.
    /// </summary>
    public void AddAttackParticle()
    {
        GameObject collectDian = null;
        if (GetAnimation("A_Attack_03"))
        {
            collectDian = Common.Helper.FindChild(gameObject, "WeaponSlot");
        }

        if (collectDian == null)
        {
            return;
        }
        // The attack counter goes up before the target check, so it also counts attacks that stop
        // for lack of a target.
        GameGlobal.AttackCount++;
        if (!GameGlobal.IsTestSkill())
        {
            GameGlobal.StopOrContinueFarAttackAnima();
        }
        GameObject fireDian = null;

        if (GameGlobal.TargetObj == null)
        {
            return;
        }

        int iMachineID = GameGlobal.AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID;
        MachineDef md = MachineParser.MachineDefInfos[iMachineID];
        // Index 0 of InitSkillID holds the basic attack. ApplayDamageByIndex treats index 1 as the
        // ultimate.
        int SkillID = md.InitSkillID[0];

        if (!SkillParser.SkillDefInfos.ContainsKey(SkillID))
        {
            return;
        }
        SkillDef sd = SkillParser.SkillDefInfos[SkillID];

        if (sd.skillDistanceType == SkillDistanceType.Distance_Attack)
        {
            // The attacker is made its own target before AttackEvent runs, so AttackEvent's null
            // and death checks and its target search all use the attacker.
            GameGlobal.TargetObj = GameGlobal.AttackObj;

            GameGlobal.AttackObj.GetComponent<CharacterStatus>().AttackEvent();
            GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("A_Attack_03", false);
            if(!GameGlobal.IsSkipBattle)
            {
                GameGlobal.SetGameState("TurnNextPlayer");
            }

            // Rage from a basic attack is capped at 100, unlike the 200 cap used in
            // ApplayDamageByIndex. For example, 80 + 30 = 110 is clamped to 100.
            GameGlobal.AttackObj.GetComponent<CharacterStatus>().MP += 30;
            if (GameGlobal.AttackObj.GetComponent<CharacterStatus>().MP > 100)
            {
                GameGlobal.AttackObj.GetComponent<CharacterStatus>().MP = 100;
            }
            return;
        }

        // Projectiles leave from an Effect_point under the weapon slot when there is one, and from
        // the slot itself otherwise.
        fireDian = Common.Helper.FindChildWithoutLog(collectDian, "Effect_point");
        GameObject target2 = Common.Helper.FindChildWithoutLog(GameGlobal.TargetObj, "EffectSlot");
        if (fireDian == null)
        {
            fireDian = collectDian;
        }
        //特效播放

        GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("A_Attack_03", false);

        // As in SkillEffect, the first ability's target type decides the target list.
        AbilityDef abilityDef = sd.AbilityDefList[0];
        List<GameObject> listSkillTarget = GameGlobal.FindSkillTargets(SkillID, abilityDef.curAbilityTargetType, GameGlobal.AttackObj, GameGlobal.TargetObj);


        if (sd.SkillPrefab_Fly != "0")
        {
            string FlyEffectPath = Application.persistentDataPath + "/" + sd.SkillPrefab_Fly + ".assetbundle";
            AssetBundle FlyEffectAssetBundle = AssetBundle.CreateFromFile(FlyEffectPath);
            if (listSkillTarget.Count > 1)
            {
                foreach (GameObject t in listSkillTarget)
                {
                    GameObject FlySkillEffect = Instantiate(FlyEffectAssetBundle.mainAsset) as GameObject;
                    GameObject.FindObjectOfType<UiCtrl>().FlyEffctList.Add(FlySkillEffect);

                    FlySkillEffect.transform.position = fireDian.transform.position;
                    FlySkillEffect.GetComponent<SkillFlyPath>().SkillID = SkillID;
                    FlySkillEffect.GetComponent<SkillFlyPath>().target = t;
                    FlySkillEffect.GetComponent<SkillFlyPath>().targetPos = t.transform.position;
                    FlySkillEffect.GetComponent<SkillFlyPath>().IsManyTarget = true;
                    GameObject target3 = Common.Helper.FindChildWithoutLog(t, "EffectSlot");
                    // If a target lacks an EffectSlot its projectile keeps aiming at the target's
                    // position.
                    if (target3 == null)
                    {
                        continue;
                    }
                    FlySkillEffect.GetComponent<SkillFlyPath>().targetPos = target3.transform.position;
                }
            }
            else
            {
                // A single projectile aims at the main target's EffectSlot when one was found
                // above, and at the target's root otherwise.
                GameObject FlySkillEffect = Instantiate(FlyEffectAssetBundle.mainAsset) as GameObject;
                GameObject.FindObjectOfType<UiCtrl>().FlyEffctList.Add(FlySkillEffect);
                FlySkillEffect.transform.position = fireDian.transform.position;
                FlySkillEffect.GetComponent<SkillFlyPath>().SkillID = SkillID;
                FlySkillEffect.GetComponent<SkillFlyPath>().target = GameGlobal.TargetObj;
                FlySkillEffect.GetComponent<SkillFlyPath>().targetPos = GameGlobal.TargetObj.transform.position;
                if (target2 != null)
                {
                    FlySkillEffect.GetComponent<SkillFlyPath>().targetPos = target2.transform.position;
                }
            }

            FlyEffectAssetBundle.Unload(false);
        }
        else
        {
            // In skip-battle mode, non-projectile attacks end here without damage or a state
            // change.
            if (GameGlobal.IsSkipBattle)
            {
                return;
            }
            GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("A_Attack_03", false);
            // The battle is paused before the begin effect plays. The direct-damage branch below
            // ends the pause with TurnNextPlayer.
            GameGlobal.SetGameState("GamePause");
            if (sd.SkillPrefab_Begin != "0")
            {
                string path = Application.persistentDataPath + "/" + sd.SkillPrefab_Begin + ".assetbundle";
                AssetBundle assetBundle = AssetBundle.CreateFromFile(path);
                GameObject m_go = Instantiate(assetBundle.mainAsset) as GameObject;

                EffectEvent me = GameObject.FindObjectOfType<EffectEvent>();
                if (me == null)
                {
                    return;
                }
                foreach (GameObject t in listSkillTarget)
                {
                    GameObject.FindObjectOfType<UiCtrl>().FlyEffctList.Add(t);
                }
                me.SkillID = SkillID;

                if (!GameGlobal.IsSoundEffect)
                {
                    m_go.GetComponent<AudioSource>().enabled = false;
                }
                GameGlobal.EffectNum = 0;
                GameGlobal.SetEffectPos(m_go, GameGlobal.AttackObj, GameGlobal.AttackObj, true);
                assetBundle.Unload(false);
            }
            else
            {
                // Direct damage requires a live attacker and a live main target. A dead main
                // target skips damage for the whole target list.
                if (GameGlobal.AttackObj == null || GameGlobal.AttackObj.GetComponent<CharacterStatus>().IsDead())
                {
                    return;
                }
                if (GameGlobal.TargetObj == null || GameGlobal.TargetObj.GetComponent<CharacterStatus>().IsDead())
                {
                    return;
                }
                foreach (GameObject t in listSkillTarget)
                {
                    GameGlobal.DoSkill(SkillID, GameGlobal.AttackObj, t, true, true);
                }
                // Snaps the attacker back to its parent's position once every target has been hit.
                GameGlobal.AttackObj.transform.position = GameGlobal.AttackObj.transform.parent.position;
                if (!GameGlobal.IsSkipBattle)
                {
                    GameGlobal.SetGameState("TurnNextPlayer");
                }
            }
        }
    }

    //fire1 射击特效
    public void ShootEvent()
    {
        // Animation event used by shooting clips. It runs the same path as AddAttackParticle.
        AddAttackParticle();
    }

    /// <summary>
    /// Hit-frame event of a melee basic attack. It clears the attacker's Jump flag and takes the
    /// basic skill from InitSkillID[0]. With a begin prefab, the effect flow handles the damage and
    /// IsNearSkill is set. Otherwise DoSkill runs for every target, dead targets are processed, and
    /// BackOriginalPos is requested after each target.
    /// </summary>
    public void AttackEvent()
    {
        if (GameGlobal.IsSkipBattle)
        {
            return;
        }
        if (GameGlobal.AttackObj == null || GameGlobal.AttackObj.GetComponent<CharacterStatus>().IsDead())
        {
            return;
        }
        if (GameGlobal.TargetObj == null || GameGlobal.TargetObj.GetComponent<CharacterStatus>().IsDead())
        {
            return;
        }

        GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("Jump", false);

        int iMachineID = GameGlobal.AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID;
        MachineDef md = MachineParser.MachineDefInfos[iMachineID];
        int SkillID = md.InitSkillID[0];
        if (!SkillParser.SkillDefInfos.ContainsKey(SkillID))
        {
            return;
        }
        SkillDef sd = SkillParser.SkillDefInfos[SkillID];

        AbilityDef abilityDef = sd.AbilityDefList[0];
        List<GameObject> listSkillTarget = GameGlobal.FindSkillTargets(SkillID, abilityDef.curAbilityTargetType, GameGlobal.AttackObj, GameGlobal.TargetObj);
        if (sd.SkillPrefab_Begin != "0")
        {
            string path = Application.persistentDataPath + "/" + sd.SkillPrefab_Begin + ".assetbundle";
            AssetBundle assetBundle = AssetBundle.CreateFromFile(path);
            GameObject m_go = Instantiate(assetBundle.mainAsset) as GameObject;

            EffectEvent me = GameObject.FindObjectOfType<EffectEvent>();
            if (me == null)
            {
                return;
            }
            // Sets IsNearSkill on the EffectEvent found in the scene before the skill ID is passed
            // to it.
            me.IsNearSkill = true;

            foreach (GameObject t in listSkillTarget)
            {
                GameObject.FindObjectOfType<UiCtrl>().FlyEffctList.Add(t);
            }
            me.SkillID = SkillID;
            if (!GameGlobal.IsSoundEffect)
            {
                m_go.GetComponent<AudioSource>().enabled = false;
            }
            GameGlobal.EffectNum = 0;
            GameGlobal.SetEffectPos(m_go, GameGlobal.AttackObj, GameGlobal.AttackObj, true);
            assetBundle.Unload(false);
        }
        else
        {
            foreach (GameObject t in listSkillTarget)
            {
                // Four hit-prefab names are singled out by exact string match. For those, only the
                // first target gets true as DoSkill's last argument and every other target gets
                // false.
                if (sd.SkillPrefab_Hit == "Effect_P_1110_skill" || sd.SkillPrefab_Hit == "Effect_P_4180_skill" || sd.SkillPrefab_Hit == "Effect_P_5140_skill" || sd.SkillPrefab_Hit == "Effect_P_4050_skill")
                {
                    if (t == listSkillTarget[0])
                    {
                        GameGlobal.DoSkill(SkillID, GameGlobal.AttackObj, t, true, true);
                    }
                    else
                    {
                        GameGlobal.DoSkill(SkillID, GameGlobal.AttackObj, t, true, false);
                    }
                }
                else if (sd.AbilityDefList[1].curAbilityType == AbilityType.AbilityType_BackAttack ||
                    sd.AbilityDefList[2].curAbilityType == AbilityType.AbilityType_BackAttack)
                {
                    if (t == listSkillTarget[0])
                    {
                        GameGlobal.DoSkill(SkillID, GameGlobal.AttackObj, t, true, true);
                    }
                    else
                    {
                        GameGlobal.DoSkill(SkillID, GameGlobal.AttackObj, t, true, false);
                    }
                }
                else
                {
                    GameGlobal.DoSkill(SkillID, GameGlobal.AttackObj, t, true, true);
                }
                // A target killed by this attack is checked against the current team's slots.
                // KillNum runs for each slot whose MachineIndex matches the attacker's
                // HeroMachineIndex, and then the target's Dead runs.
                if (t.GetComponent<CharacterStatus>().IsDead())
                {
                    TeamData WorldBoss_TeamInfo = Hero.playerData.TeamManager.GetCurTeam();
                    for (int i = 0; i < WorldBoss_TeamInfo.TeamPosList.Count; i++)
                    {
                        int targetMachineIndex = t.GetComponent<CharacterStatus>().HeroMachineIndex;
                        int curMachineIndex = GameGlobal.AttackObj.GetComponent<CharacterStatus>().HeroMachineIndex;
                        if (WorldBoss_TeamInfo.TeamPosList[i].MachineIndex == GameGlobal.AttackObj.GetComponent<CharacterStatus>().HeroMachineIndex)
                        {
                            KillNum(WorldBoss_TeamInfo.TeamPosList[i].MachineIndex);
                        }
                    }

                    // Dead returns early unless HP is at or below zero, so calling it after
                    // DoSkill is harmless if the target survived.
                    t.GetComponent<CharacterStatus>().Dead();
                }
                if (GameGlobal.IsSkipBattle)
                {
                    return;
                }

                if (GameGlobal.AttackObj == null)
                {
                    return;
                }
                // This is inside the loop, so BackOriginalPos is requested once per target.
                GameGlobal.SetGameState("BackOriginalPos");
            }
        }
    }

    /// <summary>
    /// Animation event that returns the attacker to its original position, unless the battle is
    /// being skipped or no attacker is set.
    /// </summary>
    public void AttackBack()
    {
        if (GameGlobal.IsSkipBattle)
        {
            return;
        }
        if (GameGlobal.AttackObj == null)
        {
            return;
        }
        GameGlobal.SetGameState("BackOriginalPos");
    }

    //被攻击完成后事件
    public void HurtEnd()
    {
        // Clears the Hurt flag after the hit reaction. A stunned character goes back into its stun
        // loop.
        SetAnimation("Hurt", false);
        if (GameGlobal.IsHaveBuffState(this.gameObject, AbilityState.AbilityState_XuanYun))
        {
            SetAnimation("xuanyunend", false);
            SetAnimation("xuanyun", true);
        }
    }
    /// <summary>
    /// Animation event at the end of the jump-off. AI characters go on to choose a target, and
    /// player characters move to the target they already picked. Skip-battle mode changes neither.
    /// </summary>
    public void JumpEvent()
    {
        if (gameObject.transform.parent.gameObject.GetComponent<CameraPos>().IsAI)
        {
            if(!GameGlobal.IsSkipBattle)
            {
                GameGlobal.SetGameState("SelectAttackTarget");
            }
        }
        else
        {
            //玩家移动到敌人身边
            if(!GameGlobal.IsSkipBattle)
            {
                GameGlobal.SetGameState("JumpToTargetPos");
            }
        }
    }

    /// <summary>
    /// Clears the ProtectedJump flag when the protect jump ends.
    /// </summary>
    public void ProtectedHurtJumpEnd()
    {
        SetAnimation("ProtectedJump", false);
        return;
    }
    /// <summary>
    /// Clears the ProtectedHurt flag when the protected hit reaction ends.
    /// </summary>
    public void ProtectedHurtEnd()
    {
        SetAnimation("ProtectedHurt", false);
    }

    /// <summary>
    /// Adopts the arrow object, places it at pos relative to the arrow's parent, and applies the
    /// red material from its ArrowFlow.
    /// </summary>
    public void SetEnemyHeadArrow(GameObject Arrow, Vector3 pos)
    {
        MyObjArrow = Arrow;
        MyObjArrow.transform.localPosition = pos;
        Material arrowMaterial = MyObjArrow.GetComponent<ArrowFlow>().Red;
        MyObjArrow.GetComponent<ArrowFlow>().SetArrowColor(arrowMaterial);
    }

    /// <summary>
    /// Same placement as the enemy arrow, but the arrow's material is left unchanged.
    /// </summary>
    public void SetFriendHeadArrow(GameObject Arrow, Vector3 pos)
    {
        MyObjArrow = Arrow;
        MyObjArrow.transform.localPosition = pos;
    }

    /// <summary>
    /// Equipment parts by name that still belong to the combined skinned mesh built by ResetEquip.
    /// </summary>
    private Dictionary<string, GameObject> EquipItems = new Dictionary<string, GameObject>();

    /// <summary>
    /// Hidden static copies of the equipment parts. BombArmourIndex shows one of these and explodes
    /// it.
    /// </summary>
    private Dictionary<string, GameObject> BombItems = new Dictionary<string, GameObject>();

    /// <summary>
    /// Part names in creation order, used by BombRandom to pick one at random.
    /// </summary>
    private List<string> BombList = new List<string>();

    /// <summary>
    /// Registers an equipment part found by name under EquipObj. With IsCreate, it also clones the
    /// part under this transform. The clone's SkinnedMeshRenderer is replaced by a MeshFilter with
    /// the same mesh and a hidden MeshRenderer that uses EquipMeterial, so it can later be shown
    /// and exploded. EquipObj must be set, and the part must carry a SkinnedMeshRenderer.
    /// </summary>
    private void EquipItem(string szItemName, bool IsCreate = true)
    {
        GameObject item = Common.Helper.FindChild(EquipObj, szItemName);
        if (item == null)
        {
            return;
        }
        if (IsCreate)
        {
            GameObject go = (GameObject)GameObject.Instantiate(item);

            Common.Helper.Bind(transform, go, false);
            Mesh lastMesh = item.GetComponent<SkinnedMeshRenderer>().sharedMesh;
            GameObject.Destroy(go.GetComponent<SkinnedMeshRenderer>());
            go.AddComponent<MeshFilter>().sharedMesh = lastMesh;
            MeshRenderer mr = go.AddComponent<MeshRenderer>();
            mr.sharedMaterial = EquipMeterial;
            mr.enabled = false;
            // Instantiate appends "(Clone)", which is seven characters, so stripping seven
            // restores the part name. For example, "Helmet(Clone)" becomes "Helmet".
            go.name = go.name.Substring(0, go.name.Length - 7);
            // A repeated name overwrites the dictionary entry, but BombList gets a second copy of
            // the name.
            BombItems[szItemName] = go;
            BombList.Add(szItemName);
        }
        EquipItems[szItemName] = item;
    }

    /// <summary>
    /// HP thresholds set by EquipAllItem at 50%, 30% and 10% of MaxHP.
    /// </summary>
    int RateHP_1;
    int RateHP_2;
    int RateHP_3;

    /// <summary>
    /// Recomputes HP and MaxHP from scratch as the sum of each known equipped item's Life. Empty
    /// slots and unknown item IDs add nothing. A MachineDefID of 0 leaves both at 0, which IsDead
    /// reports as dead. Slot 0 is treated as the weapon, and its prefab replaces whatever is under
    /// WeaponSlot.
    /// </summary>
    public void EquipAllItem()
    {
        HP = 0;
        MaxHP = 0;

        if (MachineData.MachineDefID == 0)
        {
            return;
        }

        ItemData[] itemDatas = MachineData.EquipBag.items;

        for (int i = 0; i < itemDatas.Length; i++)
        {
            ItemData itemData = itemDatas[i];
            if (itemData == null)
            {
                continue;
            }

            if (!ItemParser.ItemDefInfos.ContainsKey(itemData.DefId))
            {
                continue;
            }
            ItemDef itemDef = ItemParser.ItemDefInfos[itemData.DefId];

            HP += itemDef.Life;
            MaxHP += itemDef.Life;

            if (i == 0)
            {
                GameObject weaponSlot = Common.Helper.FindChild(this.gameObject, "WeaponSlot");
                Common.Helper.DestroyChildren(weaponSlot);
                if (weaponSlot != null)
                {
                    // A weapon whose prefab name is Wuqi_1 leaves the slot empty after the old
                    // children are cleared.
                    if (itemDef.PrefabName != "Wuqi_1")
                    {
                        GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(GameGlobal.GameItemPrefabPath + itemDef.PrefabName, typeof(GameObject)));
                        Common.Helper.Bind(weaponSlot.transform, go, false);
                    }
                }
            }
            else
            {
                if (itemDef.itemType == ItemType.ItemType_Clothes)
                {
                    continue;
                }
                else if (itemDef.itemType == ItemType.ItemType_MagicAttribute)
                {
                    continue;
                }
            }
        }

        // The int cast truncates. For example, MaxHP 1005 gives 502, 301 and 100.
        RateHP_1 = (int)(MaxHP * 0.5f);
        RateHP_2 = (int)(MaxHP * 0.3f);
        RateHP_3 = (int)(MaxHP * 0.1f);
    }

    private List<CombineInstance> combineInstances = new List<CombineInstance>();

    GameObject EquipObj;

    Material EquipMeterial = null;

    private List<Material> materials = new List<Material>();

    private List<Transform> bones = new List<Transform>();
    private Transform[] AllBones = null;

    /// <summary>
    /// Rebuilds one skinned mesh from every part still in EquipItems. Each sub-mesh becomes one
    /// CombineInstance. Each part's bones are matched by name against AllBones, taking the first
    /// match, and bones with no match are left out. CombineMeshes with mergeSubMeshes true and
    /// useMatrices false merges everything into one sub-mesh and ignores the transforms. AllBones
    /// must be set before this runs.
    /// </summary>
    void ResetEquip()
    {
        SkinnedMeshRenderer rever = gameObject.GetComponent<SkinnedMeshRenderer>();
        if (rever == null)
        {
            rever = gameObject.AddComponent<SkinnedMeshRenderer>();
        }

        combineInstances.Clear();
        bones.Clear();

        foreach (GameObject go in EquipItems.Values)
        {
            SkinnedMeshRenderer render = go.GetComponent<SkinnedMeshRenderer>();

            for (int sub = 0; sub < render.sharedMesh.subMeshCount; sub++)
            {
                CombineInstance cominstance = new CombineInstance();
                cominstance.mesh = render.sharedMesh;
                cominstance.subMeshIndex = sub;
                cominstance.transform = render.gameObject.transform.localToWorldMatrix;
                combineInstances.Add(cominstance);
            }

            foreach (Transform traBone in render.bones)
            {
                foreach (Transform traItem in AllBones)
                {
                    if (traItem == null)
                    {
                        continue;
                    }
                    if (traItem.name != traBone.name)
                    {
                        continue;
                    }
                    bones.Add(traItem);
                    break;
                }
            }
        }

        rever.sharedMesh = new Mesh();
        rever.sharedMesh.CombineMeshes(combineInstances.ToArray(), true, false);
        rever.bones = bones.ToArray();
        rever.sharedMaterial = EquipMeterial;
    }

    public GameObject ParticleObject;

    /// <summary>
    /// Shows damage on this object's HUD unless the battle is being skipped. The global GameCrit
    /// flag picks the large text over the normal one.
    /// </summary>
    public void AddFloatingText(int iDamage, Color textcolor)
    {
        if (!GameGlobal.IsSkipBattle)
        {
            if (GameGlobal.GameCrit)
            {
                mTextBig.Add(iDamage.ToString(), textcolor, 0f);
            }
            else
            {
                mText.Add(iDamage.ToString(), textcolor, 0f);
            }
        }
    }
    //反击造成的伤害
    public void AddFloatingTextByFanji(int iDamage, Color textcolor)
    {
        // Unlike AddFloatingText, counterattack damage is shown even in skip-battle mode, and it
        // is always red.
        if (GameGlobal.GameCrit)
        {
            mTextBig.Add(iDamage.ToString(), Color.red, 0f);
        }
        else
        {
            mText.Add(iDamage.ToString(), Color.red, 0f);
        }
    }
    public void AddFloatingText(string Text, int iDamage, Color textcolor)
    {
        mTextBig.Add(iDamage.ToString(), Color.red, 0f);
    }

    /// <summary>
    /// Miss text always uses the large widget in white.
    /// </summary>
    public void AddFloatingTextMiss(string text)
    {
        mTextBig.Add(text, Color.white, 0f);
    }

    /// <summary>
    /// Plays a skill sound by instantiating the main asset of the named bundle. The bundle is
    /// unloaded right away, and the instance is kept.
    /// </summary>
    public void PlaySkillSound(string name)
    {
        if (!GameGlobal.IsSoundEffect)
        {
            return;
        }

        string path = Application.persistentDataPath + "/" + name + ".assetbundle";
        AssetBundle assetBundle = AssetBundle.CreateFromFile(path);
        UnityEngine.Object.Instantiate(assetBundle.mainAsset);
        assetBundle.Unload(false);
    }

    /// <summary>
    /// Plays the selected weapon's hit sound from Resources. Nothing plays when sound effects are
    /// off, no weapon is selected, the item is unknown, or its HitSound is "0".
    /// </summary>
    public void PlayItemSound()
    {
        if (!GameGlobal.IsSoundEffect)
        {
            return;
        }
        if (WeaponSelect == null)
        {
            return;
        }
        if (!ItemParser.ItemDefInfos.ContainsKey(WeaponSelect.DefId))
        {
            return;
        }
        ItemDef itemDef = ItemParser.ItemDefInfos[WeaponSelect.DefId];
        if (itemDef.HitSound == "0")
        {
            return;
        }

        AudioClip sound = (AudioClip)Resources.Load(GameGlobal.GameSoundPrefabPath + itemDef.HitSound, typeof(AudioClip));
        if (sound != null)
        {
            // PlayClipAtPoint creates a temporary audio source at this position that is removed
            // when the clip finishes.
            AudioSource.PlayClipAtPoint(sound, this.transform.position);
        }
    }

    public void PlayDamageSound(string HitSound)
    {
        if (!GameGlobal.IsSoundEffect)
        {
            return;
        }
        // Missing clips are skipped silently because Resources.Load returns null.
        AudioClip sound = (AudioClip)Resources.Load(GameGlobal.GameSoundPrefabPath + HitSound, typeof(AudioClip));
        if (sound != null)
        {
            AudioSource.PlayClipAtPoint(sound, this.transform.position);
        }
    }

    //友方的造成伤害
    public int DoDamageByIndex(GameObject TargetObj, int damage, int curSkill)
    {
        // The push direction points forward and up from this attacker, scaled by Force.
        Vector3 dirdamge = (transform.forward + transform.up) * Force;
        CharacterStatus otherStatus = TargetObj.GetComponent<CharacterStatus>();
        // The result is the target's HP change, which is negative for damage taken. The number is
        // then shown on this object's HUD, not on the target's.
        int NormalDamage = otherStatus.ApplayDamageByIndex(damage, dirdamge, curSkill);

        if (!GameGlobal.IsSkipBattle)
        {
            if (!IsDHPover)
            {
                AddFloatingText(NormalDamage, Color.red);
            }
            else
            {
                AddFloatingText(NormalDamage, Color.red);
            }

            if (NormalDamage < 0)
            {
                otherStatus.AddParticle(TargetObj.transform.position + Vector3.up);
            }
        }
        return NormalDamage;
    }


    public void BackJumpEnd()
    {
        SetAnimation("JumpBack", false);
    }

    /// <summary>
    /// Every call looks up the Animator, so the object must have one, and the flag name must exist
    /// in its controller.
    /// </summary>
    public void SetAnimation(string curStr, bool bSet)
    {
        gameObject.GetComponent<Animator>().SetBool(curStr, bSet);
        return;
    }

    public bool GetAnimation(string curStr)
    {
        return gameObject.GetComponent<Animator>().GetBool(curStr);
    }

    public bool IsDead()
    {
        if (HP <= 0)
            return true;
        return false;
    }

    /// <summary>
    /// Breaks off one equipment part. The part is removed from the skinned set and the combined
    /// mesh is rebuilt without it. Its hidden static copy is then shown and exploded through
    /// GameGlobal.Explode. The name must be present in both EquipItems and BombItems.
    /// </summary>
    public void BombArmourIndex(string part)
    {
        if (!EquipItems.ContainsKey(part))
        {
            return;
        }
        if (!BombItems.ContainsKey(part))
        {
            return;
        }
        EquipItems.Remove(part);
        ResetEquip();

        GameObject part_go = BombItems[part];

        MeshRenderer mr = part_go.GetComponent<MeshRenderer>();
        mr.enabled = true;

        GameGlobal.Explode(part_go, 0.2f);

        BombItems.Remove(part);
    }
    void BombRandom()
    {
        // Random.Range with int bounds excludes the upper bound, so any entry can be picked; an
        // empty list fails.
        int index = Random.Range(0, BombList.Count);
        string invest = BombList[index];
        BombArmourIndex(invest);
        // The name is removed from BombList even when BombArmourIndex returned early for a part
        // that was already gone.
        BombList.RemoveAt(index);
        return;
    }

    /// <summary>
    /// Applies a hit from GameGlobal.AttackObj to this character and returns the HP change, which
    /// is negative for damage. A target already at 0 HP returns the incoming damage unchanged, and
    /// an attacker with an unknown machine returns 0. Along the way it applies talents and
    /// magic-item triggers, counterattack, rage for both sides and buff cleanup. On the killing hit
    /// it runs the kill and death talents and Dead.
    /// </summary>
    public int ApplayDamageByIndex(int damage, Vector3 dirdamge, int curSkill, bool IsShow = false)
    {
        if (HP <= 0)
        {
            return damage;
        }

        int hpdamage = 0;

        //计算技能天赋影响的伤害
        //攻击者
        List<GameGlobal.TalentData> talentSkilllist_Attack = GameGlobal.AttackObj.GetComponent<CharacterStatus>().TalentSkillList;
        //受击着
        List<GameGlobal.TalentData> talentSkilllist_Hit = this.TalentSkillList;
        //第一下攻击增伤
        if (GameGlobal.AttackObj.GetComponent<CharacterStatus>().IsFirstAttack == false)
        {
            // The flag is set even when the attacker has no FirstAttack talent, so the bonus
            // window closes at the first hit either way.
            GameGlobal.AttackObj.GetComponent<CharacterStatus>().IsFirstAttack = true;
            foreach (GameGlobal.TalentData curTalentData in talentSkilllist_Attack)
            {
                if (curTalentData.curTalentType == GameGlobal.TalentType.FirstAttack)
                {
                    // Bonuses compound because each talent uses the already raised damage. For
                    // example, 100 with two talents of 0.2 gives 120 and then 144.
                    damage = damage + (int)(damage * (curTalentData.TalentValue_0));
                }
            }

        }
        int iMachineID = GameGlobal.AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID;
        if (!MachineParser.MachineDefInfos.ContainsKey(iMachineID))
        {
            return 0;
        }
        MachineDef md = MachineParser.MachineDefInfos[iMachineID];
        // The attacker's InitSkillID[1] is treated as its ultimate. A curSkill equal to it fires
        // SkillAttackTrigger talents instead of AttackTrigger talents.
        int SkillID = md.InitSkillID[1];
        float ParcentDamageAttckObj = 0;//攻击提供目标的伤害
        float parcentdamage = damage;
        if (curSkill != SkillID) //非大招
        {
            foreach (GameGlobal.TalentData curTalentData_GetDamage in talentSkilllist_Attack)
            {
                if (curTalentData_GetDamage.curTalentType == GameGlobal.TalentType.AttackTrigger)
                {
                    GameGlobal.TalentSkillTrigger(curTalentData_GetDamage, parcentdamage, GameGlobal.AttackObj, this.gameObject, false);
                }
            }
        }
        else//是大招
        {
            foreach (GameGlobal.TalentData curTalentData_GetDamage in talentSkilllist_Attack)
            {
                if (curTalentData_GetDamage.curTalentType == GameGlobal.TalentType.SkillAttackTrigger)
                {
                    GameGlobal.TalentSkillTrigger(curTalentData_GetDamage, parcentdamage, GameGlobal.AttackObj, this.gameObject, false);
                }
            }
        }
        //当前攻击者血量
        int ObjCurHP = GameGlobal.AttackObj.GetComponent<CharacterStatus>().HP;
        int ObjMaxHP = GameGlobal.AttackObj.GetComponent<CharacterStatus>().MaxHP;
        // Attacker and target HP are compared as ratios. For example, with the attacker at
        // 300/1000 (0.3) and the target at 800/1000 (0.8), the target's HpMoreThenTrigger talents
        // fire.
        float RateObj = (float)ObjCurHP / (float)ObjMaxHP;
        //当前受击者血量
        float RateHit = (float)HP / (float)MaxHP;
        float parcentdamage_two = damage;
        float ParcentDamage_two = 0;
        //当下面不满上面时，执行X天赋
        if (RateHit > RateObj)
        {
            foreach (GameGlobal.TalentData curTalentData_Hit in talentSkilllist_Hit)
            {
                if (curTalentData_Hit.curTalentType == GameGlobal.TalentType.HpMoreThenTrigger)
                {
                    GameGlobal.TalentSkillTrigger(curTalentData_Hit, parcentdamage_two, GameGlobal.AttackObj, this.gameObject, false);
                }
            }
        }
        damage = damage - (int)ParcentDamage_two;//伤害结算要剪掉被击天赋的伤害值
        // 伤害结算区域
        if (damage < 0)
        {
            // Both positive and negative damage end up as an HP loss, and zero stays zero. For
            // example, 120 gives -120 and -50 gives -50.
            hpdamage = damage;
        }
        else if (damage > 0)
        {
            hpdamage = -damage;
        }
        if (IsDefState)
        {
            hpdamage = (int)(hpdamage * 0.9);
        }
        int OldHP = HP;
        HP += hpdamage;
        float curHPHit = MaxHP;
        float HP1 = HP;
        // Requires this object's parent to have a CameraPos.
        bool IsAI1 = this.gameObject.transform.parent.gameObject.GetComponent<CameraPos>().IsAI;
        // Equipment slot index 5 is checked for a magic item, so EquipBag.items needs at least six
        // entries.
        ItemData itemData1 = MachineData.EquipBag.items[5];
        if (itemData1 != null && itemData1.DefId != 0 && !IsAI1 && ItemParser.ItemDefInfos.ContainsKey(itemData1.DefId))
        {
            ItemDef ItemDefInfos = ItemParser.ItemDefInfos[itemData1.DefId];
            // For player characters, falling to 70% HP or less enables a YSJJ-type magic item, and
            // 50% or less enables a BXQZ-type item. For example, 650/1000 (0.65) meets only the
            // first condition.
            if (HP1 / curHPHit <= 0.7)
            {
                if (ItemDefInfos.magicItemTriggerType == MagicItemTriggerType.MagicItemTriggerType_YSJJ && MagicItem.GetComponent<MaigcFlayPath>().IsCanUse == false)
                {
                    GameGlobal.MagicItemCanUse(MagicItem);
                }
            }
            if (HP1 / curHPHit <= 0.5 && ItemDefInfos.magicItemTriggerType == MagicItemTriggerType.MagicItemTriggerType_BXQZ && MagicItem.GetComponent<MaigcFlayPath>().IsCanUse == false)
            {
                GameGlobal.MagicItemCanUse(MagicItem);
            }
        }
        //反击
        if (hpdamage < 0 && GameGlobal.IsHaveBuffState(this.gameObject, AbilityState.AbilityState_FanJi))
        {
            // A counter buff reflects DamageRate per mille of the damage before the defend
            // reduction. For example, a rate of 300 and damage 120 send 36 back through
            // ManageFanShang.
            Vector3 dirattack1 = (GameGlobal.AttackObj.transform.forward + transform.up) * Force;
            SkillAbility BeFanji = GameGlobal.GetAbilityByType(this.gameObject, AbilityState.AbilityState_FanJi);
            float parct1 = BeFanji.curAbilityDef.DamageRate / 1000f;
            int fanjiDamage = (int)(parct1 * damage);
            GameGlobal.ManageFanShang(GameGlobal.AttackObj, fanjiDamage);
        }
        //给攻击者回复MP
        if (GameGlobal.IsHaveBuffState(GameGlobal.AttackObj, AbilityState.AbilityState_Seal))
        {
            // A sealed attacker gains no rage from this hit, and CalcDeBuff handles the seal
            // instead. Exhibition battles also give no rage.
            GameGlobal.CalcDeBuff(GameGlobal.AttackObj, AbilityState.AbilityState_Seal);
        }
        else
            if (!GameGlobal.IsExhibition)
            {
                int tempmpvalue2 = GameGlobal.AttackObj.GetComponent<CharacterStatus>().MP;
                GameGlobal.AttackObj.GetComponent<CharacterStatus>().MP += 25;
                // The rage effect spawns only when the value crosses 100 on this hit. For example,
                // going from 90 to 115 spawns it, while going from 110 to 135 does not.
                if (tempmpvalue2 < 100 && GameGlobal.AttackObj.GetComponent<CharacterStatus>().MP >= 100)
                {
                    string path11 = Application.persistentDataPath + "/Effect_Nuqi.assetbundle";
                    AssetBundle assetBundle11 = AssetBundle.CreateFromFile(path11);
                    GameObject go11 = Instantiate(assetBundle11.mainAsset) as GameObject;
                    go11.name = "Nuqi";
                    Common.Helper.Bind(GameGlobal.AttackObj.transform, go11, false);
                    Vector3 localpos = go11.transform.localPosition;
                    // The effect is raised 0.07 above its bound local position.
                    localpos.y += 0.07f;
                    go11.transform.localPosition = localpos;
                    // For a player-side attacker, crossing 100 rage also enables an NQXY-type
                    // magic item in slot 5.
                    if (GameGlobal.AttackObj.transform.parent.gameObject.GetComponent<CameraPos>().IsAI == false)
                    {
                        ItemData itemData2 = GameGlobal.AttackObj.GetComponent<CharacterStatus>().MachineData.EquipBag.items[5];
                        if ((itemData2 != null) && (itemData2.DefId != 0))
                        {
                            GameObject MagicItem2 = GameGlobal.AttackObj.GetComponent<CharacterStatus>().MagicItem;
                            if (ItemParser.ItemDefInfos.ContainsKey(itemData2.DefId))
                            {
                                ItemDef ItemDefInfos2 = ItemParser.ItemDefInfos[itemData2.DefId];
                                if (ItemDefInfos2.magicItemTriggerType == MagicItemTriggerType.MagicItemTriggerType_NQXY && MagicItem2.GetComponent<MaigcFlayPath>().IsCanUse == false)
                                {
                                    GameGlobal.MagicItemCanUse(MagicItem2);
                                }
                            }
                        }
                    }
                    assetBundle11.Unload(false);
                }
                if (GameGlobal.AttackObj.GetComponent<CharacterStatus>().MP >= 200)
                {
                    GameGlobal.AttackObj.GetComponent<CharacterStatus>().MP = 200;
                }
            }
        //end
        if (GameGlobal.IsHaveBuffState(this.gameObject, AbilityState.AbilityState_Seal))
        {
            GameGlobal.CalcDeBuff(this.gameObject, AbilityState.AbilityState_Seal);
        }
        else
            if (!GameGlobal.IsExhibition)
            {
                // The target's rage follows the same rules as the attacker's, but gains 20 per
                // hit, spawns the effect once on crossing 100, and is capped at 200.
                int tempmpvalue = this.MP;
                MP += 20;
                if (tempmpvalue < 100 && MP >= 100)
                {
                    string path1 = Application.persistentDataPath + "/Effect_Nuqi.assetbundle";
                    AssetBundle assetBundle1 = AssetBundle.CreateFromFile(path1);
                    GameObject go1 = Instantiate(assetBundle1.mainAsset) as GameObject;
                    Common.Helper.Bind(this.gameObject.transform, go1, false);
                    go1.name = "Nuqi";
                    Vector3 localpos1 = go1.transform.localPosition;
                    localpos1.y = localpos1.y + 0.07f;
                    go1.transform.localPosition = localpos1;
                    if (!IsAI1)
                    {
                        ItemData itemData = MachineData.EquipBag.items[5];
                        if ((itemData != null) && (itemData.DefId != 0))
                        {
                            if (ItemParser.ItemDefInfos.ContainsKey(itemData.DefId))
                            {
                                ItemDef ItemDefInfos = ItemParser.ItemDefInfos[itemData.DefId];
                                if (ItemDefInfos.magicItemTriggerType == MagicItemTriggerType.MagicItemTriggerType_NQXY && MagicItem.GetComponent<MaigcFlayPath>().IsCanUse == false)
                                {
                                    GameGlobal.MagicItemCanUse(MagicItem);
                                }
                            }
                        }
                    }
                    assetBundle1.Unload(false);
                }
                if (MP >= 200)
                {
                    MP = 200;
                }
            }
        //end
        GameObject Buff = UnityEngine.GameObject.Find("SkillManager");
        if (Buff != null)
        {

            SkillAbility[] AllBuffArray = UnityEngine.Object.FindObjectsOfType<SkillAbility>();
            if (AllBuffArray.Length > 0)
            {
                foreach (SkillAbility tempSA in AllBuffArray)
                {
                    if (tempSA.curAbilityDef.curAbilityType == AbilityType.AbilityType_Buff && tempSA.curAbilityDef.curAbilityState == AbilityState.AbilityState_Normal)
                    {
                        tempSA.TestRemove();
                    }
                }

            }
        }
        //死亡清除特效
        if (HP <= 0)
        {
            // On the killing hit, HP is clamped to 0, every buff is removed and the list is
            // cleared, the buff icons are hidden, and the rage effect is cleared.
            HP = 0;
            List<SkillAbility> listBuff = this.gameObject.GetComponent<CharacterStatus>().BuffList;
            foreach (SkillAbility curBuff in listBuff)
            {
                curBuff.TestRemove();
            }
            this.gameObject.GetComponent<CharacterStatus>().BuffList.Clear();
            List<GameObject> listBuffIcon = GameGlobal.GetBuffIconList(this.gameObject);
            if (listBuffIcon.Count != 0)
            {
                foreach (GameObject curBuffIcon in listBuffIcon)
                {
                    curBuffIcon.SetActive(false);
                }
            }
            GameGlobal.ClearNuQi(this.gameObject);
            // In test battles, finishing off the last target moves on to the next test battle ID
            // and monster index.
            if (GameGlobal.IsGoTestingBattle && GameGlobal.IsTargetAllDead())
            {
                GameGlobal.TesingBattleID++;
                GameGlobal.TestRandomMonsterIndex++;
            }
        }
        // Only the killing hit reaches this point, because a target already at 0 HP returned at
        // the top. The attacker's KillTrigger talents target from the attacker, and this
        // character's Death_Trigger talents target from itself toward the attacker.
        if (IsDead())
        {
            foreach (GameGlobal.TalentData curTalentData in talentSkilllist_Attack)
            {
                if (curTalentData.curTalentType == GameGlobal.TalentType.KillTrigger)
                {
                    List<GameObject> TarObj = GameGlobal.FindSkillTargets(curTalentData.TalentSkill, curTalentData.TalenTargetType, GameGlobal.AttackObj, GameGlobal.AttackObj);
                    foreach (GameObject curTarObj in TarObj)
                    {
                        GameGlobal.TalentSkillTrigger(curTalentData, damage, GameGlobal.AttackObj, curTarObj, false);
                    }
                }
            }
            foreach (GameGlobal.TalentData curTalentData in talentSkilllist_Hit)
            {
                if (curTalentData.curTalentType == GameGlobal.TalentType.Death_Trigger)
                {
                    List<GameObject> TarObj = GameGlobal.FindSkillTargets(curTalentData.TalentSkill, curTalentData.TalenTargetType, this.gameObject, GameGlobal.AttackObj);
                    foreach (GameObject curTarObj in TarObj)
                    {
                        GameGlobal.TalentSkillTrigger(curTalentData, damage, this.gameObject, curTarObj, false);
                    }
                }
            }
            Dead();
        }
        return hpdamage;
    }

    #region AValloonEfect
    public void AddParticle(Vector3 pos)
    {
    }
    #endregion
    /// <summary>
    /// Does nothing unless HP is at or below zero. It disables the magic item's collider and plays
    /// the matching FlyImage tween. A player-side death notifies WFRYW-type magic items. It then
    /// raises every death-variant Animator flag and ends the stun, so the Animator can reach death
    /// from any state.
    /// </summary>
    public void Dead()
    {
        if (!IsDead())
        {
            return;
        }
        if (MagicItem != null)
        {
            MagicItem.GetComponent<BoxCollider>().enabled = false;
            int tempindex = MagicItem.GetComponent<MaigcFlayPath>().FlyImageIndex;
            // The FlyImage object is found by name from the magic item's FlyImageIndex, so that
            // object must be active in the scene.
            GameObject.Find("FlyImage_" + tempindex).GetComponent<TweenColor>().Play();
        }
        if (!this.gameObject.transform.parent.gameObject.GetComponent<CameraPos>().IsAI)
        {
            GameGlobal.PlayerCanUseMagic(MagicItemTriggerType.MagicItemTriggerType_WFRYW);
        }
        SetAnimation("Dead", true);
        SetAnimation("JumpDead", true);
        SetAnimation("JumpBackDead", true);
        SetAnimation("FarAttackDead", true);
        SetAnimation("AttackDead", true);
        SetAnimation("xuanyun", false);
        SetAnimation("xuanyunend", true);
    }
    void OnDestroy()
    {
        // Destroys the two HUD prefab instances created in InitHUD when this component goes away.
        Destroy(Hudtxt);
        Destroy(Hudtxtbig);
    }
    /// <summary>
    /// Animation event at the end of the death clip. It plays the machine's death sound. When this
    /// death ends the battle, it resets the global battle flags: AI-side deaths do this outside
    /// test battles, and player-side deaths also restore the time scale. Unless the battle is being
    /// skipped, the body is queued on the DestroyDeadBody object, and the component is added there
    /// on first use.
    /// </summary>
    public void DeadEvent()
    {
        int iMachindID = MachineData.MachineDefID;
        if (MachineParser.MachineDefInfos.ContainsKey(iMachindID))
        {
            MachineDef machineDef = MachineParser.MachineDefInfos[iMachindID];
            PlayDamageSound(machineDef.DeadSound);
        }

        bool IsAI = this.gameObject.transform.parent.gameObject.GetComponent<CameraPos>().IsAI;

        if (IsAI)
        {
            if (!GameGlobal.IsGoTestingBattle)
            {
                if (GameGlobal.IsTargetAllDead())
                {
                    GameGlobal.IsPlayerAI = false;
                    GameGlobal.isRank = false;
                    GameGlobal.IsCanClickPlayer = false;
                    GameGlobal.MachineAndBodyDeadNum();
                    // When entering through a battle ID, the City_Btn object is hidden if it is
                    // present.
                    if (GameGlobal.EnterBattleID != 0)
                    {
                        if (GameObject.Find("City_Btn") != null)
                        {
                            GameObject.Find("City_Btn").SetActive(false);
                        }
                    }
                    GameGlobal.ClearAllObjAttribity();
                }
            }
        }
        else
        {
            if (GameGlobal.IsPlayerAllDead())
            {
                // Sets time back to normal speed before the player-side defeat is handled.
                Time.timeScale = 1f;
                GameGlobal.IsPlayerAI = false;
                GameGlobal.IsCanClickPlayer = false;
                GameGlobal.ClearAllObjAttribity();
            }
        }
        if (!GameGlobal.IsSkipBattle)
        {
            GameObject missionobj = GameObject.Find("DestroyDeadBody");
            if (missionobj != null)
            {
                // The DestroyDeadBody component is added only once, and later deaths reuse it and
                // append to its DeadObjList.
                if (missionobj.GetComponent<DestroyDeadBody>() == null)
                {
                    missionobj.AddComponent<DestroyDeadBody>();
                }
                DestroyDeadBody dd = missionobj.GetComponent<DestroyDeadBody>();
                dd.DeadObjList.Add(this.gameObject);
            }
        }
    }

    void KillNum(int curMachineIndex)
    {

    }


}
