/*
 * Opens the bag screen and hides the city button panels. From the second enable on, it also hides
 * both sell panels and runs UpdateBag. UpdateBag sets the bag mode flags, prepares the BagOffset_1
 * grid with BagItem entries and marks every BagUpdate entry. It then re-clicks the remembered
 * category button, defaulting to WasteBtn.
 */
using UnityEngine;
using System.Collections;

public class UI_Bag : MonoBehaviour 
{
    public GameObject LoadMore;
    public GameObject BagRoot;
    public GameObject SingleSellItem;
    public GameObject AllSellItem;
    public GameObject LoadMoreObj;
    public GameObject LoadLessObj;

    public UILabel CurrBagItemNum;
    public UILabel SellItemNumLabel;
    public UILabel GetMoneyNumLabel;
    public int SellItemNum;
    public int GetMoneyNum;

    void OnEnable()
    {
        GameGlobal.HideMainCityBtnPanel();
        GameGlobal.HideOtherCityBtnPanel();

        // The first enable only shows the bag button indicator and sets the shared isUpdate flag.
        if (GameGlobal.isUpdate == false)
        {
            GameGlobal.ShowBagBtnDian();
            GameGlobal.isUpdate = true;
            return;
        }
        GameGlobal.moveCount = 5;
        StartCoroutine(UpdateBag());
        AllSellItem.SetActive(false);
        SingleSellItem.SetActive(false);
    }

    IEnumerator UpdateBag()
    {
        GameObject Bag = GameObject.Find("UI_Bag");
        // Each null check waits one frame once, and the code continues afterwards whether or not
        // the object was found.
        if (Bag == null)
        {
            yield return Bag;
        }
        GameObject BagOffset_1 = GameObject.Find("BagOffset_1");
        if (BagOffset_1 == null)
        {
            yield return BagOffset_1;
        }
        GameGlobal.IsOpenBag = true;
        GameGlobal.IsCompose = false;
        GameGlobal.SelectSellItems.Clear();
        GameGlobal.DoSomethingBeforeLoadMore(0);
        GameGlobal.AddSomeItem("BagOffset_1", "BagItem");
        for (int i = 0; i < GameGlobal.BagUpdate.Length; i++)
        {
            GameGlobal.BagUpdate[i] = true;
        }

        if (GameGlobal.SelectBtnName == string.Empty)
        {
            GameGlobal.SelectBtnName = "WasteBtn";
        }
        GameObject curBtn = GameObject.Find(GameGlobal.SelectBtnName);
        curBtn.GetComponent<BagItemBtn>().OnClick();
        curBtn.GetComponent<UIToggle>().value = true;
    }

    void Sell()
    {
        GameObject.FindObjectOfType<UI_Bag>().AllSellItem.SetActive(true);
    }

    public void Clear()
    {
    }
}
