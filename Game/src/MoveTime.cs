/*
 * Shows a turn countdown starting from GameGlobal.ConstMoveTime. When it expires while FightState
 * is WaitMyAttack, it moves to TurnNextPlayer unless the battle is being skipped. It then disables
 * itself until ResetTime runs.
 */
using UnityEngine;
public class MoveTime : MonoBehaviour {
	public UILabel LiveTimeTxt;
	private float CountDown;
	// Use this for initialization
	void Start () {
		ResetTime();
	}
	public void ResetTime()
	{
		this.enabled=true;
		CountDown=GameGlobal.ConstMoveTime;
	}
	public void Stop()
	{
		this.enabled=false;
		LiveTimeTxt.text=string.Empty;
	}
	// Update is called once per frame
	void Update () {
		// Shows the whole seconds plus one, so 2.3 left reads 3 and 0.4 reads 1.
		LiveTimeTxt.text= ((int)(CountDown+1)).ToString();
        CountDown-=Time.deltaTime;
		if(CountDown<0)
		{
			if(GameGlobal.FightState != "WaitMyAttack")
			{
				Stop();
				return;
			}
			if(!GameGlobal.IsSkipBattle)//快速战斗的结束不需要手动切换最后一只怪模型.
				GameGlobal.SetGameState("TurnNextPlayer");
			Stop();
		}
	}
}
