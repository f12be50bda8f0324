/*
 * After a battle ends, BattleEndCameraPath plays the Victory animation on every living character
 * at the six attack positions and sets IsShowVictory. Update then waits ShowVictoryTime seconds
 * before handing off to the win handler for the current battle type.
 */
using UnityEngine;

public class BattleEndCamera : MonoBehaviour {
	public bool IsShowVictory = false;
	public float ShowVictoryTime = 2.0f;
	
	public void BattleEndCameraPath () {
		for(int i = 0;i < 6;i++) {
    		GameObject curMyObj = GameGlobal.AttackPosList[i].GetComponent<CameraPos>().MyObj;
			if(curMyObj == null || curMyObj.GetComponent<CharacterStatus>().IsDead()) {
				continue;
			}
			curMyObj.GetComponent<CharacterStatus>().SetAnimation("Victory", true);
		}
		IsShowVictory = true;
	}
	
	void Update () {
		if(IsShowVictory == false) {
			return;
		}
		ShowVictoryTime -= Time.deltaTime;
		if(ShowVictoryTime <= 0) {
			ShowVictoryTime = 2.0f;
			
			// The flag is cleared only on a win. Otherwise the timer restarts and the check
			// repeats every two seconds while IsShowVictory stays set. A battle type without a
			// case here calls nothing.
			if(GameGlobal.IsFightWin == true) {
				switch(GameGlobal.EnterBattleType) {
					case GameGlobal.BattleType.PVE:			GameGlobal.PVE_Win();			break;
					case GameGlobal.BattleType.PVP_OnLine: 	GameGlobal.PVP_OnLine_Win();	break;
					case GameGlobal.BattleType.PVP_UnLine:	GameGlobal.PVP_UnLine_Win();	break;
					case GameGlobal.BattleType.Snatch:		GameGlobal.Snatch_Win();		break;
					case GameGlobal.BattleType.PVP_Ore:		GameGlobal.PVP_Ore_Win();		break;
				}
				IsShowVictory = false;
			}
		}
	}
}
