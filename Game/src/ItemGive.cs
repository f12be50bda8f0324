/*
 * Shows one granted reward, which is an item, a machine, or a named currency amount. Clicking an
 * item or machine opens its info view; currency entries ignore clicks. Finish destroys the entry
 * and resets the shared give index.
 */
using UnityEngine;
using Robot;

public class ItemGive : MonoBehaviour {
	
	public int MachineDefID = -1;
	public int ItemDefID = -1;
	public GameObject HeadKuang;
	public GameObject PieceImg;
	public GameObject HeadImg;
	public UILabel NameLabel;
	public int Num;
	private TweenPosition curTweenPosition;
  
	/// <summary>
	/// Set by UpdateMoney; it makes OnClick do nothing for currency entries.
	/// </summary>
	private bool isMoney;
    
	private Vector3 from = Vector3.zero;
	private Vector3 to = Vector3.zero;
	
	public void Finish()	
	{
		Destroy(gameObject);
		// Destroy takes effect after this frame, so the reset below still runs.
		if(GameGlobal.curGiveItemIndex != 0)
		{
			GameGlobal.curGiveItemIndex = 0;
		
		}
	}

	void OnClick()	
	{
		if (isMoney)
			return;
		// Opens info for this entry's ItemDefID and MachineDefID.
		GameGlobal.LoadItemInfo( ItemDefID,  MachineDefID, 1);
	}
	
    public void UpdateMoney(string MoneyName,string ImageName,int MoneyNum)
	{
		isMoney = true;
		NameLabel.text = MoneyName + " x " + MoneyNum;
		GameGlobal.SetItemIcon(HeadImg, ImageName);
	}
	
	/// <summary>
	/// An item definition is used first, and MachineDefID is used only when ItemDefID has no
	/// definition. If neither is found, nothing changes.
	/// </summary>
	public void UpdateItemGive()
	{
		
		if(Robot.ItemParser.ItemDefInfos.ContainsKey(ItemDefID))
		{

			ItemDef itemDef = Robot.ItemParser.ItemDefInfos[ItemDefID];
			// The frame sprite is named by the definition's itemLevel converted to text.
			GameGlobal.SetItemIcon(HeadKuang, itemDef.itemLevel.ToString());
			GameGlobal.SetItemIcon(HeadImg, itemDef.ImageName);
			NameLabel.text = itemDef.ItemName;
			// Piece and Debris items get the "Piece" overlay, and Mount items get "ZhaoMuLing".
			// Other types leave PieceImg as it was.
			if(itemDef.itemType == ItemType.Piece || itemDef.itemType == ItemType.Debris)
			{
			    PieceImg.SetActive(true);
			    GameGlobal.SetItemIcon(PieceImg,"Piece");
			}
			else if(itemDef.itemType == ItemType.Mount)
			{
				PieceImg.SetActive(true);
				GameGlobal.SetItemIcon(PieceImg,"ZhaoMuLing");
			}
			
			
		}
		else if(Robot.MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
		{
			MachineDef machineDef = Robot.MachineParser.MachineDefInfos[MachineDefID];
			GameGlobal.SetItemIcon(HeadKuang, machineDef.itemLevel.ToString());
			GameGlobal.SetItemIcon(HeadImg, machineDef.ImageName);
			NameLabel.text = machineDef.MachineName;
			 
		}
		
		
	}
	
}
