/*
 * Sets up the result panel after a snatch: a win shows the composed item's name, a loss shows only
 * the loss info, and GoToUpdateCard refreshes each card in CardItems.
 */
using UnityEngine;
using Robot;
using System.Collections.Generic;

public class UI_SnatchEnd : MonoBehaviour
{
    public GameObject SnatchWin;
    public GameObject SnatchLose;
	public GameObject SnatchLoseInfo;
    public GameObject SendSnatchMessage;
    public GameObject ConfirmBtn;
    public List<GameObject> CardItems = new List<GameObject>();

    public void UpdateSnatchEndUI()
    {
        // All five parts start hidden, and SnatchLose, SendSnatchMessage and ConfirmBtn stay
        // hidden for both outcomes.
        SnatchWin.SetActive(false);
        SnatchLose.SetActive(false);
		SnatchLoseInfo.SetActive(false);
        SendSnatchMessage.SetActive(false);
        ConfirmBtn.SetActive(false);
        if (GameGlobal.IsSnatchWin)
        {
            // If the item has no definition, the win panel stays hidden and nothing is shown.
            if (!ItemParser.ItemDefInfos.ContainsKey(GameGlobal.SnatchComposeID))
            {
                return;
            }
            ItemDef curDef = ItemParser.ItemDefInfos[GameGlobal.SnatchComposeID];
            SnatchWin.SetActive(true);
            SnatchWin.transform.FindChild("Info").GetComponent<UILabel>().text = curDef.ItemName;
        }
        else
        {
            SnatchLoseInfo.SetActive(true);
        }
    }
	
	
	
	public void GoToUpdateCard()
    {
        foreach (GameObject item in CardItems)
        {
            item.GetComponent<SnatchCardItem>().UpdateSnatchCardItem();
        }
    }
	
}
