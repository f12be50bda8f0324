/*
 * Closes an item detail panel and brings back the screen that should follow it. The click hides
 * this object's parent, then branches on the global bag flag. Outside the bag, it either swaps
 * OpenObj and CloseObj back or rebuilds the team editor. Inside the bag, it destroys the old bag
 * and DestoryObj, then rebuilds the compose screen or the bag.
 */
using UnityEngine;
using Robot;

public class CloseItemDetail : MonoBehaviour
{
    public GameObject OpenObj;
    public GameObject CloseObj;
    public GameObject DestoryObj;
    private void OnClick()
    {
        GameObject parent = gameObject.transform.parent.gameObject;
        parent.SetActive(false);
        if (GameGlobal.IsOpenBag == false)
        {
            // Both references must be set for the in-place toggle; if either is missing, the code
            // rebuilds the team editor instead.
            if(CloseObj != null && OpenObj != null)
            {
                OpenObj.SetActive(true);
                CloseObj.SetActive(false);
            }
            else
            {
                if (DestoryObj != null)
                {
                    GameObject.Destroy(DestoryObj);
                }

                // Any existing UI_TeamEdit is destroyed before reopening, so only one copy exists
                // afterward.
                GameObject teamChange = GameObject.Find("UI_TeamEdit");
                if (teamChange != null)
                {
                    GameObject.Destroy(teamChange);
                }
                GameGlobal.OpenInterface("UI_TeamEdit", true);
            }
        }
        else
        {
            GameObject bag = GameObject.Find("UI_Bag");
            if (bag != null)
            {
                GameObject.Destroy(bag);
            }

            if (DestoryObj != null)
            {
                GameObject.Destroy(DestoryObj);
            }

            if (GameGlobal.IsCompose == true)
            {
                GameGlobal.OpenInterface("UI_Compose", true);
            }else
            {
                GameGlobal.OpenInterface("UI_Bag", true);
            }
        }
    }
}
