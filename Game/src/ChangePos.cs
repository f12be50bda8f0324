/*
 * Each frame, shows each player slot's formation-point effect while the slot has a child and hides
 * it otherwise. It also runs a countdown that then hides the swap effects. DragPlayerPos sets
 * CountDwon to 2 and turns curEffectList entries on after a drag, and this script turns them back
 * off.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ChangePos : MonoBehaviour 
{
	public UnityEngine.GameObject UIRoot = null;
	public UnityEngine.GameObject Root = null;

	public List<GameObject> curEffectList = new List<GameObject>();
	public float CountDwon = 0f;

    public UILabel ZhenXingName = null;
    public UILabel ZhenXingEffect = null;
    public UITexture ZhenFaImg = null;

	public List<UITexture> curZhenDianList = new List<UITexture>();		//阵点列表
	public List<GameObject> curFaZhenEffect = new List<GameObject>();	//阵点对应的特效


	public List<GameObject> PlayerPoslist = new List<GameObject>();
	// Update is called once per frame
	public void Update ()
	{
		//遍历玩家的位置
		foreach(GameObject obj in PlayerPoslist)
		{
			int index = obj.transform.GetChildCount();
			// Substring(10) drops a ten-character prefix like "PlayerPos_", so "PlayerPos_3"
			// selects curFaZhenEffect[3]. Int32.Parse throws on a non-numeric suffix.
			string strindex = obj.name.Substring(10);
			int curIndex = System.Int32.Parse( strindex );
			if( index > 0 )
			{
				curFaZhenEffect[curIndex].SetActive( true );
			}
			else
			{
				curFaZhenEffect[curIndex].SetActive( false );
			}
		}
		// Zero means no countdown is running.
		if (CountDwon == 0f)
			return;

		CountDwon -= Time.deltaTime;
		if (CountDwon <= 0f)
		{
			CountDwon = 0f;

			foreach(GameObject obj in curEffectList )
			{
				if( obj.activeSelf )
				{
					obj.SetActive( false );
				}
			}
		}
	}





}
