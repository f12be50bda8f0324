using UnityEngine;

// 每次玩家换座位的时候，位置上携带座位的信息 和 机体的信息
public class ChangeMachineInfo : MonoBehaviour
{

	// 位置信息
	public int PosIndex = -1;

	// 机体信息
	public int MachineIndex = -1;

}
