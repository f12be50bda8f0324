/*
 * Holds battle-camera data with no logic of its own: our attacker's position object, our side's
 * root, the ordered attack targets with a current index, an AI flag, and horizontal and vertical
 * skill lists.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;

public class CameraPos : MonoBehaviour 
{
    //我方攻击角色位置
    public GameObject AttackPos;
    //我方角色,战魂的位置主节点
    public GameObject MyObj;
    //攻击目标顺序
    [HideInInspector]
    public int CurMoveIndex;
    //是否是从AI释放进来的
    public bool IsAI = true;
    //攻击位置 
    public int PosIndex = -1;
    //攻击目标
    public List<GameObject> TargetObjOrder = new List<GameObject>();
    //横排的技能list
    public List<GameObject> SkillList_T = new List<GameObject>();
    //竖排的技能List
    public List<GameObject> SkillList_Vertical = new List<GameObject>();
}
