/*
 * Fills a small item or machine cell from the definition tables and opens the detail view when
 * clicked. UpdateInfo looks up ItemDefID first and falls back to MachineDefID. It then writes the
 * icon, overlay, name and count into optional child widgets found by name ("Img", "Piece",
 * "NameLabel", "NumLabel"); any child that is absent is skipped. Set Num and the IDs before
 * calling UpdateInfo, because OnClick forwards the same IDs with InfoType.
 */
using UnityEngine;
using Robot;

public class ItemInfo : MonoBehaviour {

	public int Num;
	
	/// <summary>
	/// Reset to 1 on every UpdateInfo call and passed to the detail view in OnClick.
	/// </summary>
	public int InfoType = 1;

	/// <summary>
	/// -1 means unset; when both IDs are set, the item ID takes precedence over the machine ID.
	/// </summary>
	public int ItemDefID = -1;
	public int MachineDefID = -1;
	
	public ItemInfo()
	{
	}
	
	public void UpdateInfo()
	{
		InfoType = 1;
        if (ItemDefID != -1)
        {
            // An unknown item ID returns early and leaves every child widget showing its previous
            // content.
            if (!ItemParser.ItemDefInfos.ContainsKey(ItemDefID))
            {
                return;
            }
            ItemDef tItemDef = ItemParser.ItemDefInfos[ItemDefID];
            if (transform.FindChild("Img") != null)
            {
                GameGlobal.SetItemIcon(transform.FindChild("Img").gameObject, tItemDef.ImageName);
            }
            if (transform.FindChild("Piece") != null)
            {
                // Cleared first so that a reused cell does not keep the previous item's overlay;
                // only fragment, hero and ZhaoMuLing types get one.
                transform.FindChild("Piece").GetComponent<UITexture>().mainTexture = null;
                if (tItemDef.itemType == ItemType.Fragment || tItemDef.itemType == ItemType.Hero)
                {
                    transform.FindChild("Piece").GetComponent<UITexture>().mainTexture = Resources.Load(GameGlobal.GameTexturePath + "Piece") as Texture;
                }
                else if (tItemDef.itemType == ItemType.ZhaoMuLing)
                {
                    transform.FindChild("Piece").GetComponent<UITexture>().mainTexture = Resources.Load(GameGlobal.GameTexturePath + "ZhaoMuLing") as Texture;
                }
            }
            if (transform.FindChild("NameLabel") != null)
            {
                transform.FindChild("NameLabel").GetComponent<UILabel>().text = tItemDef.ItemName;
            }
            if (transform.FindChild("NumLabel") != null)
            {
                // A count of 0 or 1 shows nothing, while for example Num 5 shows "5".
                if (Num > 1)
                {
                    transform.FindChild("NumLabel").GetComponent<UILabel>().text = Num.ToString();
                }
                else
                {
                    transform.FindChild("NumLabel").GetComponent<UILabel>().text = string.Empty;
                }
            }
        }
        else if (MachineDefID != -1)
        {
            MachineDef tMachineDef = MachineParser.MachineDefInfos[MachineDefID];
            if (transform.FindChild("Img") != null)
            {
                GameGlobal.SetItemIcon(transform.FindChild("Img").gameObject, tMachineDef.ImageName);
            }
            if (transform.FindChild("NameLabel") != null)
            {
                transform.FindChild("NameLabel").GetComponent<UILabel>().text = tMachineDef.MachineName;
            }
            if (transform.FindChild("NumLabel") != null)
            {
                // Machines never show a count.
                transform.FindChild("NumLabel").GetComponent<UILabel>().text = string.Empty;
            }
        }
	}
	
	public void OnClick()
	{
        GameGlobal.LoadItemInfo(ItemDefID, MachineDefID, InfoType);
	}
}
