/*
 * Every UseTime seconds, queues each magic object whose collider is enabled, whose object is
 * active and which is not queued yet. Then it tries to fire only the head of the queue, and only
 * when BattleSpeed is above 1. A fired magic has its collider disabled, so it is not queued again.
 * Its FlyImageIndex goes into MagicCDList.
 */
using UnityEngine;
using System.Collections.Generic;

public class AutoUseMagic : MonoBehaviour {
	public float UseTime = 2.0f;
	public List<GameObject> MagicList = new List<GameObject>();
	private List<GameObject> UseMagicList = new List<GameObject>();
	
	// Update is called once per frame
	void Update () {
		UseTime -= Time.deltaTime;
		if(UseTime <= 0) {
			UseTime = 2.0f;
			for(int i = 0;i <MagicList.Count;i++) {
				GameObject MagicObj = MagicList[i];
				if(MagicObj.GetComponent<BoxCollider>().enabled && MagicObj.activeSelf && CheckHave(UseMagicList, MagicObj) == false) {
					UseMagicList.Add(MagicObj);
				}
			}
			// A blocked head stays queued and is tried again on the next tick, so entries behind
			// it wait. It is blocked when its index is in MagicIndexList or when AutoUseMagic
			// returns false.
			if(UseMagicList.Count > 0 && GameGlobal.BattleSpeed > 1) {
				int Index = UseMagicList[0].GetComponent<MaigcFlayPath>().FlyImageIndex;
				if(GameGlobal.MagicIndexList.Contains(Index)) {
					return;
				}
				bool Purpose = UseMagicList[0].GetComponent<MaigcFlayPath>().AutoUseMagic();
				if(Purpose == false) {
					return;
				}
				GameObject GatherEffect = Common.Helper.FindChild(UseMagicList[0], "GatherEffect");
				if(GatherEffect != null) GatherEffect.SetActive(true);
				GameObject FlyImage = Common.Helper.FindChild(UseMagicList[0], "FlyImage_" + Index);
				if(FlyImage != null) FlyImage.GetComponent<TweenColor>().Play();
				UseMagicList[0].GetComponent<BoxCollider>().enabled = false;
				UseMagicList.RemoveAt(0);
				GameGlobal.MagicCDList.Add(Index);
			}
		}
	}
	
	/// <summary>
	/// Compares by reference, so each object is queued at most once.
	/// </summary>
	private bool CheckHave(List<GameObject> UseMagicList, GameObject curMagic) {
		foreach(GameObject temp in UseMagicList) {
			if(curMagic == temp) {
				return true;
			}
		}
		return false;
	}
}
