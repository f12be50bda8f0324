/*
 * In Awake the object registers itself under NewPlayerID in a global list. On each enable it hides
 * itself while the tutorial progress is below that ID, so with progress 3 and ID 5 it stays
 * hidden.
 */
using UnityEngine;
using System.Collections.Generic;
public class NewPlayerEnable : MonoBehaviour 
{
		
		public int NewPlayerID;
		void Awake()
		{
				if(GameGlobal.NewPlayerHideList.ContainsKey(NewPlayerID))
				{
						List<GameObject> tempGo = GameGlobal.NewPlayerHideList[NewPlayerID];
						
						tempGo.Add(gameObject);
				}
				else
				{
						List<GameObject> tempGo = new List<GameObject>();
						tempGo.Add(gameObject);
						GameGlobal.NewPlayerHideList[NewPlayerID] = tempGo;
				}
		}
		public void OnEnable()
		{
				if(Robot.Hero.playerData.NewPlayerTeachID < NewPlayerID)
				{
						gameObject.SetActive(false);
				}
				else
				{
						gameObject.SetActive(true);
				}
		}
		
}
