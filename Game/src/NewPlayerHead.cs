/*
 * Fills a tutorial dialogue head once at Start from the player's first machine, with Nub choosing
 * the line.
 */
using UnityEngine;

public class NewPlayerHead : MonoBehaviour 
{
		public int Nub = -1;
		public UILabel currPlayerName;
		
		public UISprite currHeadImg;
		// Use this for initialization
		void Start () 
		{
				// At least one machine must be in the list, and for cases 2 to 5 its definition ID
				// must be known.
				int id = Robot.Hero.playerData.MachineDataList[0].MachineDefID;
				string playerName = Robot.Hero.playerData.MachineDataList[0].GetName();
				// Cases 1, 3 and 5 put a greeting after the name, and cases 2 and 4 put a colon
				// after it. Only case 1 leaves the head sprite alone, and any other Nub, including
				// the default -1, changes nothing.
				switch (Nub)
				{
						case 1 :
						currPlayerName.text = playerName + "队长，您终于醒来了。";
						break ;
						case 2 :
						currPlayerName.text = playerName + ":";
						currHeadImg.spriteName = Robot.MachineParser.MachineDefInfos[id].ImageName;
						break ;
						case 3 : 
						currPlayerName.text = playerName + "队长，您终于醒来了。";
						currHeadImg.spriteName = Robot.MachineParser.MachineDefInfos[id].ImageName;
						break ;
						case 4 :
						currPlayerName.text = playerName + ":";
						currHeadImg.spriteName = Robot.MachineParser.MachineDefInfos[id].ImageName;
						break ;
						case 5 :
						currPlayerName.text = playerName + "队长，您终于醒来了。";
						currHeadImg.spriteName = Robot.MachineParser.MachineDefInfos[id].ImageName;
						break ;
				}
		
		}
		
		// Update is called once per frame
		void Update () 
		{
		
		}
}
