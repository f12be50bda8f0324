/*
 * Clicking stores this entry's fusion machine index and fusion ID in GameGlobal, then loads the
 * machine through GameGlobal.LoadComposeMachine with the stored machine and fusion data.
 */
using UnityEngine;
using Robot;

public class ComposeMachineClick :  MonoBehaviour
{
    //机体数据
    public MachineData curComposeMachineData = null;

    //融合数据
    public ComposeDef curComposeDef = null;

    //融合机体id
	public int ComposeMachineIndex = -1;

	public int ComposeID = -1;

	public void OnClick()
	{
        //选中融合机体编号
        GameGlobal.SelectComposeMachineIndex = ComposeMachineIndex;

        //融合ID
        GameGlobal.ComposeID = ComposeID;

        //根据机体数据加载机体
		GameGlobal.LoadComposeMachine(curComposeMachineData,curComposeDef);

	}

    
}
