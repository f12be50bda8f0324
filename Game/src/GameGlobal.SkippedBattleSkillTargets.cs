using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;//LINQ(to Collections)を使用する

public static partial class GameGlobal
{
	#region -------技能函数---------
	/// <summary>
	///方法名：查询技能作用目标
	/// </summary>
	public static List<GameObject> FindSkillTargetsTest(int SkillID,Robot.AbilityTargetType TargetType,GameObject UseSkillObj,GameObject SkillTarget)
	{
		List<GameObject> SkillTargetsList = new List<GameObject>();

		int targetID = SkillID;

		// The skill lookup runs before the null check on the caster, so SkillID must be a key of
		// SkillDefInfos even when UseSkillObj is null.
		Robot.SkillDef skDef = Robot.SkillParser.SkillDefInfos[targetID];
		Robot.SkillAttackType AttackType = skDef.skillAttackType;


		if (UseSkillObj == null) {
			return null;		
		}

		// AttackPosList holds two sides of six slots each: 0-5 and 6-11. The caster's IsMonster
		// flag and the attack type together pick which side is searched.
		bool isMonster = UseSkillObj.GetComponent<SkipTestingData> ().IsMonster;
		Robot.AbilityTargetType LOWER_CONDITION = TargetType;
		switch (LOWER_CONDITION) {
		// A monster with an MP skill searches 6-11 and with a DP skill searches 0-5. A non-monster
		// does the reverse.
		case Robot.AbilityTargetType.ALL_ENEMY:
		{
			if (isMonster == true) {
				if (AttackType == Robot.SkillAttackType.SkillAttackType_MP) {
					for (int i = 6; i < 12; i++) {
						GameObject target = AttackPosList [i];
						if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
							continue;
						}
						SkillTargetsList.Add (target);
					}

				} else if (AttackType == Robot.SkillAttackType.SkillAttackType_DP) {
					for (int i = 0; i < 6; i++) {
						GameObject target = AttackPosList [i];
						if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
							continue;
						}
						SkillTargetsList.Add (target);
					}
				}
			} else {
				if (AttackType == Robot.SkillAttackType.SkillAttackType_MP) {
					for (int i = 0; i < 6; i++) {
						GameObject target = AttackPosList [i];
						if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
							continue;
						}
						SkillTargetsList.Add (target);
					}

				} else if (AttackType == Robot.SkillAttackType.SkillAttackType_DP) {
					for (int i = 6; i < 12; i++) {
						GameObject target = AttackPosList [i];
						if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
							continue;
						}
						SkillTargetsList.Add (target);
					}
				}
			}
		}
			break;
		// This case uses one three-slot row of the chosen side, 9-11 or 3-5.
		case Robot.AbilityTargetType.ALL_ENEMY_SCOPE1:
		{
			if (isMonster == true) {
				if (AttackType == Robot.SkillAttackType.SkillAttackType_MP) {
					for (int i = 9; i < 12; i++) {
						GameObject target = AttackPosList [i];
						if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
							continue;
						}
						SkillTargetsList.Add (target);
					}

				} else if (AttackType == Robot.SkillAttackType.SkillAttackType_DP) {
					for (int i = 3; i < 6; i++) {
						GameObject target = AttackPosList [i];
						if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
							continue;
						}
						SkillTargetsList.Add (target);
					}

				}
			} else {
				if (AttackType == Robot.SkillAttackType.SkillAttackType_MP) {
					for (int i = 3; i < 6; i++) {
						GameObject target = AttackPosList [i];
						if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
							continue;
						}
						SkillTargetsList.Add (target);
					}

				} else if (AttackType == Robot.SkillAttackType.SkillAttackType_DP) {
					for (int i = 9; i < 12; i++) {
						GameObject target = AttackPosList [i];
						if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
							continue;
						}
						SkillTargetsList.Add (target);
					}

				}
			}
			// If that row is empty or dead, it falls back to the enemy front row: slots 0-2 for a
			// monster, 6-8 otherwise, as FindSkillTargets does in the live battle.
			if (SkillTargetsList.Count == 0) {//目标不存在，再找对面的
				int front = isMonster ? 0 : 6;
				for (int i = front; i < front + 3; i++) {
					GameObject target = AttackPosList [i];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					SkillTargetsList.Add (target);
				}
			}
		}
			break;

		// This case uses the other three-slot row, 6-8 or 0-2. If nothing there is alive, the
		// chosen SkillTarget is used instead.
		case Robot.AbilityTargetType.ALL_ENEMY_SCOPE1_BEHIND:
		{
			if (isMonster == true) {
				if (AttackType == Robot.SkillAttackType.SkillAttackType_MP) {
					for (int i = 6; i < 9; i++) {
						GameObject target = AttackPosList [i];
						if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
							continue;
						}
						SkillTargetsList.Add (target);
					}

				} else if (AttackType == Robot.SkillAttackType.SkillAttackType_DP) {
					for (int i = 0; i < 3; i++) {
						GameObject target = AttackPosList [i];
						if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
							continue;
						}
						SkillTargetsList.Add (target);
					}

				}
			} else {
				if (AttackType == Robot.SkillAttackType.SkillAttackType_MP) {
					for (int i = 0; i < 3; i++) {
						GameObject target = AttackPosList [i];
						if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
							continue;
						}
						SkillTargetsList.Add (target);
					}

				} else if (AttackType == Robot.SkillAttackType.SkillAttackType_DP) {
					for (int i = 6; i < 9; i++) {
						GameObject target = AttackPosList [i];
						if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
							continue;
						}
						SkillTargetsList.Add (target);
					}

				}
			}
			if (SkillTargetsList.Count == 0) {
				SkillTargetsList.Add (SkillTarget);
			}
		}
			break;

		case Robot.AbilityTargetType.ONLY_BEHIND:
		{
			List<GameObject> ListSkillTarget = new List<GameObject>();
			// SkillTarget must carry a CameraPos component. Its list is used as given, so its
			// order is the hit order. Dead or null entries are skipped.
			ListSkillTarget = SkillTarget.GetComponent<CameraPos> ().SkillList_T;
			if (ListSkillTarget.Count > 0) {
				foreach (GameObject _target in ListSkillTarget) {
					GameObject target = _target;
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					SkillTargetsList.Add (target);
				}

			}
			// The fallback is SkillTarget itself, even when it is dead or has no valid entry.
			if (SkillTargetsList.Count == 0) {
				SkillTargetsList.Add (SkillTarget);
			}
		}
			break;
		case Robot.AbilityTargetType.ONLY_VERTICAL:
		{
			List<GameObject> ListSkillTarget = new List<GameObject>();
			ListSkillTarget = SkillTarget.GetComponent<CameraPos> ().SkillList_Vertical;
			if (ListSkillTarget.Count > 0) {
				foreach (GameObject _target in ListSkillTarget) {
					GameObject target = _target;
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					SkillTargetsList.Add (target);
				}

			}
			if (SkillTargetsList.Count == 0) {
				SkillTargetsList.Add (SkillTarget);
			}
		}
			break;
		// Picks the one living slot whose items[0] has the highest Attack in ItemDefInfos. On a
		// tie, the lowest slot index wins. Slots whose item DefId is not in ItemDefInfos are
		// ignored.
		case Robot.AbilityTargetType.BACK_ONE:
		{
			List<int> ListAttack = new List<int>();
			List<GameObject> ListSkillTarget = new List<GameObject>();
			//怪物找玩家
			if (isMonster == true) {

				for (int j = 0; j < 6; j++) {
					GameObject target = AttackPosList [j];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					// Every living slot must have a non-empty EquipBag, because items[0] is read
					// without a count check.
					Robot.ItemData data = target.GetComponent<SkipTestingData>().curData.EquipBag.items[0];
					if (Robot.ItemParser.ItemDefInfos.ContainsKey (data.DefId) == false) {//无效ItemData
						continue;
					}
					Robot.ItemDef def = Robot.ItemParser.ItemDefInfos [data.DefId];
					ListAttack.Add (def.Attack);

				}
				ListAttack.Sort ();
				for (int j = 0; j < 6; j++) {
					GameObject target = AttackPosList [j];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					Robot.ItemData data = target.GetComponent<SkipTestingData>().curData.EquipBag.items[0];
					if (Robot.ItemParser.ItemDefInfos.ContainsKey (data.DefId) == false) {//无效ItemData
						continue;
					}
					Robot.ItemDef def = Robot.ItemParser.ItemDefInfos [data.DefId];
					// ListAttack cannot be empty here, because any slot that reaches this line
					// also passed the same filters in the first loop. After the ascending sort,
					// the last element is the maximum.
					if (def.Attack == ListAttack [ListAttack.Count - 1]) {
						ListSkillTarget.Add (target);
					}
				}
				if (ListSkillTarget.Count > 0) {
					SkillTargetsList.Add (ListSkillTarget[0]);	
				}

			} else {//玩家找怪物
				for (int j = 6; j < 12; j++) {
					GameObject target = AttackPosList [j];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					Robot.ItemData data = target.GetComponent<SkipTestingData>().curData.EquipBag.items[0];
					if (Robot.ItemParser.ItemDefInfos.ContainsKey (data.DefId) == false) {//无效ItemData
						continue;
					}
					Robot.ItemDef def = Robot.ItemParser.ItemDefInfos [data.DefId];
					ListAttack.Add (def.Attack);
				}
				ListAttack.Sort ();
				for (int j = 6; j < 12; j++) {
					GameObject target = AttackPosList [j];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					Robot.ItemData data = target.GetComponent<SkipTestingData>().curData.EquipBag.items[0];
					if (Robot.ItemParser.ItemDefInfos.ContainsKey (data.DefId) == false) {//无效ItemData
						continue;
					}
					Robot.ItemDef def = Robot.ItemParser.ItemDefInfos [data.DefId];
					if (def.Attack == ListAttack [ListAttack.Count - 1]) {
						ListSkillTarget.Add (target);
					}
				}
				if (ListSkillTarget.Count > 0) {
					SkillTargetsList.Add (ListSkillTarget[0]);	
				}
			}
		}
			break;

		case Robot.AbilityTargetType.SELECT_ENEMY:
		{
			// Targets are looked up by scene object name, not through AttackPosList. The order of
			// checks depends on the name of the chosen target, and the first living one wins.
			string LastName = SkillTarget.name;
			List<GameObject> ListTarget = new List<GameObject>();
			// The variable names don't follow slot order: target_1 is RobotPos_4, target_2 is
			// RobotPos_3 and target_3 is RobotPos_5. The order comments below refer to the
			// position numbers.
			GameObject target_1 = GameObject.Find("RobotPos_4");
			GameObject target_2 = GameObject.Find("RobotPos_3");
			GameObject target_3 = GameObject.Find("RobotPos_5");

			GameObject target_4 = GameObject.Find("RobotPos_9");
			GameObject target_5 = GameObject.Find("RobotPos_10");
			GameObject target_6 = GameObject.Find("RobotPos_11");
			// A chosen name that is not one of RobotPos_0-2 or RobotPos_6-8 leaves ListTarget
			// empty, so SkillTarget is returned.
			if (LastName == "RobotPos_0") {//3,4,5	
				if (target_2 != null)
				{
					GameObject target = target_2;
					if (target != null && target.GetComponent<SkipTestingData> ().Hp > 0) {
						ListTarget.Add (target);
					}
				}
				if (target_1 != null)
				{
					GameObject target = target_1;
					if (target != null && target.GetComponent<SkipTestingData> ().Hp > 0) {
						ListTarget.Add (target);
					}
				}
				if (target_3 != null)
				{
					GameObject target = target_3;
					if (target != null && target.GetComponent<SkipTestingData> ().Hp > 0) {
						ListTarget.Add (target);
					}
				}

			}
			else if (LastName == "RobotPos_1") {//4,3,5	
				if (target_1 != null)
				{
					GameObject target = target_1;
					if (target != null && target.GetComponent<SkipTestingData> ().Hp > 0) {
						ListTarget.Add (target);
					}
				}
				if (target_2 != null)
				{
					GameObject target = target_2;
					if (target != null && target.GetComponent<SkipTestingData> ().Hp > 0) {
						ListTarget.Add (target);
					}
				}
				if (target_3 != null)
				{
					GameObject target = target_3;
					if (target != null && target.GetComponent<SkipTestingData> ().Hp > 0) {
						ListTarget.Add (target);
					}
				}

			} 
			else if (LastName == "RobotPos_2") {//5,4,3	
				if (target_3 != null)
				{
					GameObject target = target_3;
					if (target != null && target.GetComponent<SkipTestingData> ().Hp > 0) {
						ListTarget.Add (target);
					}
				}
				if (target_1 != null)
				{
					GameObject target = target_1;
					if (target != null && target.GetComponent<SkipTestingData> ().Hp > 0) {
						ListTarget.Add (target);
					}
				}
				if (target_2 != null)
				{
					GameObject target = target_2;
					if (target != null && target.GetComponent<SkipTestingData> ().Hp > 0) {
						ListTarget.Add (target);
					}
				}

			} 
			else if (LastName == "RobotPos_6") {//9,10,11	
				if (target_4 != null)
				{
					GameObject target = target_4;
					if (target != null && target.GetComponent<SkipTestingData> ().Hp > 0) {
						ListTarget.Add (target);
					}
				}
				if (target_5 != null)
				{
					GameObject target = target_5;
					if (target != null && target.GetComponent<SkipTestingData> ().Hp > 0) {
						ListTarget.Add (target);
					}
				}
				if (target_6 != null)
				{
					GameObject target = target_6;
					if (target != null && target.GetComponent<SkipTestingData> ().Hp > 0) {
						ListTarget.Add (target);
					}
				}

			} 
			else if (LastName == "RobotPos_7") {//10,9,11	
				if (target_5 != null)
				{
					GameObject target = target_5;
					if (target != null && target.GetComponent<SkipTestingData> ().Hp > 0) {
						ListTarget.Add (target);
					}
				}
				if (target_4 != null)
				{
					GameObject target = target_4;
					if (target != null && target.GetComponent<SkipTestingData> ().Hp > 0) {
						ListTarget.Add (target);
					}
				}
				if (target_6 != null)
				{
					GameObject target = target_6;
					if (target != null && target.GetComponent<SkipTestingData> ().Hp > 0) {
						ListTarget.Add (target);
					}
				}

			} 
			else if (LastName == "RobotPos_8") {//11,10,9	
				if (target_6 != null)
				{
					GameObject target = target_6;
					if (target != null && target.GetComponent<SkipTestingData> ().Hp > 0) {
						ListTarget.Add (target);
					}
				}
				if (target_5 != null)
				{
					GameObject target = target_5;
					if (target != null && target.GetComponent<SkipTestingData> ().Hp > 0) {
						ListTarget.Add (target);
					}
				}
				if (target_4 != null)
				{
					GameObject target = target_4;
					if (target != null && target.GetComponent<SkipTestingData> ().Hp > 0) {
						ListTarget.Add (target);
					}
				}

			}

			if (ListTarget.Count > 0) {
				SkillTargetsList.Add (ListTarget [0]);	
			} else {
				SkillTargetsList.Add (SkillTarget);
			}
		}
			break;

		case Robot.AbilityTargetType.ONLY_ONE:
			{
				SkillTargetsList.Add (SkillTarget);

			}
			break;
		// As a monster this searches 0-5, the reverse of SELECT_ENEMY_LOWEST_HP_N. After the
		// ascending sort, ListHp[0] is the minimum HP. Ties go to the lowest slot index, and only
		// one target is returned.
		case Robot.AbilityTargetType.SELECT_ENEMY_LOWEST_HP:
		{
			List<int> ListHp = new List<int>();
			List<GameObject> list = new List<GameObject>();
			if (isMonster == true) {
				for (int i = 0; i < 6; i++) {
					GameObject target = AttackPosList[i];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					ListHp.Add (target.GetComponent<SkipTestingData> ().Hp);
				}
				ListHp.Sort ();

				for (int i = 0; i < 6; i++) {
					GameObject target = AttackPosList[i];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					// ListHp is non-empty whenever this line is reached, because the same filter
					// let a value into it in the first loop.
					if (target.GetComponent<SkipTestingData> ().Hp == ListHp [0]) {
						list.Add (target);
					}

				}

				if (list.Count > 0) {
					SkillTargetsList.Add (list [0]);
				}

			} else {
				for (int i = 6; i < 12; i++) {
					GameObject target = AttackPosList[i];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					ListHp.Add (target.GetComponent<SkipTestingData> ().Hp);
				}
				ListHp.Sort ();
				for (int i = 6; i < 12; i++) {
					GameObject target = AttackPosList[i];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					if (target.GetComponent<SkipTestingData> ().Hp == ListHp [0]) {
						list.Add (target);
					}

				}

				if (list.Count > 0) {
					SkillTargetsList.Add (list [0]);
				}
			}
		}
			break;
		// Yields up to two distinct targets. When more than two are alive, the first pick is
		// removed before the second draw so they differ. Exactly two or one are taken in slot
		// order. With none alive, SkillTarget is used.
		case Robot.AbilityTargetType.SELECT_ENEMY_RANDOM:
		{
			List<GameObject> list = new List<GameObject>();
			if (isMonster == true) {
				for (int i = 0; i < 6; i++) {
					GameObject target = AttackPosList[i];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					list.Add (target);

				}
			} else {
				for (int i = 6; i < 12; i++) {
					GameObject target = AttackPosList[i];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					list.Add (target);

				}
			}
			if (list.Count > 2) {
				// This is the int overload of UnityEngine.Random.Range, whose upper bound is
				// exclusive. For example, with 4 alive, Range(0, 4) returns 0, 1, 2 or 3.
				int index = UnityEngine.Random.Range (0, list.Count);	
				GameObject target = list [index];
				SkillTargetsList.Add (target);
				list.Remove (target);
				int index1 = UnityEngine.Random.Range (0, list.Count);	
				SkillTargetsList.Add (list [index1]);

			} else if (list.Count == 2) {
				SkillTargetsList.Add (list [0]);
				SkillTargetsList.Add (list [1]);

			} else if (list.Count == 1) {
				SkillTargetsList.Add (list [0]);
			} else {
				SkillTargetsList.Add (SkillTarget);
			}

		}
			break;
		// Ignores SkillTarget and the side rules. The caster is always the only target.
		case Robot.AbilityTargetType.SELF://技能目标就是自己
		{
			SkillTargetsList.Add (UseSkillObj);
		}
			break;

		// Same minimum-HP rule as the lowest-HP case, but the sides are swapped: as a monster this
		// searches 6-11.
		case Robot.AbilityTargetType.SELECT_ENEMY_LOWEST_HP_N://从N个敌人中选择n个生命值中第一个相同的目标作为技能目标
		{
			List<int> ListHp = new List<int>();

			List<GameObject> list = new List<GameObject>();

			if (isMonster == true) {
				
				for (int i = 6; i < 12; i++) {
					GameObject target = AttackPosList[i];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					ListHp.Add (target.GetComponent<SkipTestingData> ().Hp);
				}
				ListHp.Sort ();

				for (int i = 6; i < 12; i++) {
					GameObject target = AttackPosList[i];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					if (target.GetComponent<SkipTestingData> ().Hp == ListHp [0]) {
						list.Add (target);
					}

				}

				if (list.Count > 0) {
					SkillTargetsList.Add (list [0]);
				}
			} else {

				for (int i = 0; i < 6; i++) {
					GameObject target = AttackPosList[i];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					ListHp.Add (target.GetComponent<SkipTestingData> ().Hp);
				}
				ListHp.Sort ();

				for (int i = 0; i < 6; i++) {
					GameObject target = AttackPosList[i];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					if (target.GetComponent<SkipTestingData> ().Hp == ListHp [0]) {
						list.Add (target);
					}
				}
				if (list.Count > 0) {
					SkillTargetsList.Add (list [0]);
				}
			}
		}
			break;
		// Single random pick from the same side as the other _N cases. It falls back to
		// SkillTarget when nobody is alive.
		case Robot.AbilityTargetType.SELECT_ENEMY_RANDOM_N:
		{
			List<GameObject> list = new List<GameObject>();
			if (isMonster == true) {
				for (int i = 6; i < 12; i++) {
					GameObject target = AttackPosList[i];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					list.Add (target);
				}
			} else {
				for (int i = 0; i < 6; i++) {
					GameObject target = AttackPosList[i];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					list.Add (target);
				}
			}
			if (list.Count > 0) {
				int index = UnityEngine.Random.Range (0, list.Count);
				SkillTargetsList.Add (list [index]);
			} else {
				SkillTargetsList.Add (SkillTarget);
			}
		}
			break;
		// Same two-distinct-target rule as SELECT_ENEMY_RANDOM, but with the _N side choice: 6-11
		// for a monster.
		case Robot.AbilityTargetType.SELECT_ENEMY_N:
		{
			List<GameObject> list = new List<GameObject>();
			if (isMonster == true) {
				for (int i = 6; i < 12; i++) {
					GameObject target = AttackPosList[i];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					list.Add (target);
				}
			} else {
				for (int i = 0; i < 6; i++) {
					GameObject target = AttackPosList[i];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					list.Add (target);
				}
			}
			if (list.Count > 2) {
				int index = UnityEngine.Random.Range (0, list.Count);
				GameObject target = list [index];
				SkillTargetsList.Add (target);
				list.Remove (target);
				int index1 = UnityEngine.Random.Range (0, list.Count);
				SkillTargetsList.Add (list [index1]);

			} else if (list.Count == 2) {
				SkillTargetsList.Add (list [0]);
				SkillTargetsList.Add (list [1]);

			} else if (list.Count == 1) {
				SkillTargetsList.Add (list [0]);
			} else {
				SkillTargetsList.Add (SkillTarget);
			}
		}
			break;
		// Single random pick using the side choice of SELECT_ENEMY_RANDOM: 0-5 for a monster.
		case Robot.AbilityTargetType.SELECT_ENEMY_RANDOM_ONE:
		{
			List<GameObject> list = new List<GameObject>();
			if (isMonster == true) {
				for (int i = 0; i < 6; i++) {
					GameObject target = AttackPosList[i];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					list.Add (target);
				}
			} else {
				for (int i = 6; i < 12; i++) {
					GameObject target = AttackPosList[i];
					if (target == null || target.GetComponent<SkipTestingData> ().Hp <= 0) {
						continue;
					}
					list.Add (target);
				}
			}
			if (list.Count > 0) {
				int index = UnityEngine.Random.Range (0, list.Count);
				SkillTargetsList.Add (list [index]);
			} else {
				SkillTargetsList.Add (SkillTarget);
			}
		}
			break;
		}
		return SkillTargetsList;
	}

	#endregion

}
