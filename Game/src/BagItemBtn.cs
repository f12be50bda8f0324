/*
 * Handles a bag tab button. It hides every shown bag item, resets loading state, shows the bag
 * root and item count, clears new-item markers and picks which item types to list. The sellable
 * tab loads its own list and adds no types, so it returns at the count check. Every other
 * recognised tab stores the type list and this button globally, then loads the inventory filtered
 * by those types.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;
public class BagItemBtn : MonoBehaviour {
    public GameObject UnSelectBg;
    public GameObject SelectBg;

    public ItemType curBagItemBtnType;
    /// <summary>
    /// Reused across clicks and cleared at the start of each OnClick.
    /// </summary>
    List<ItemType> ItemTypeList = new List<ItemType>();

    public void OnClick()
    {
        foreach (GameObject obj in GameGlobal.BagItems)
        {
            obj.SetActive(false);
        }
        GameGlobal.DoSomethingBeforeLoadMore(0,false);
        GameGlobal.SelectBtnName = this.transform.name;
        GameObject.FindObjectOfType<UI_Bag>().BagRoot.SetActive(true);
        GameObject.FindObjectOfType<UI_Bag>().CurrBagItemNum.gameObject.SetActive(true);
        GameGlobal.NewItemDefIDs.Clear();
        ItemTypeList.Clear();
        switch (curBagItemBtnType)
        {
            case ItemType.CouldSell:
                GameObject.FindObjectOfType<UI_Bag>().CurrBagItemNum.gameObject.SetActive(false);
                GameObject.FindObjectOfType<UI_Bag>().Clear();
                GameGlobal.SelectItemTypeList.Clear();
                GameGlobal.LoadCouldSellItem(true);
                GameGlobal.ShowBagBtnDian();
                break;
            // This tab lists Weapon, Amor, AmorHead and Chest together.
            case ItemType.Amor:
                {
                    ItemTypeList.Add(ItemType.Weapon);
                    ItemTypeList.Add(ItemType.Amor);
                    ItemTypeList.Add(ItemType.AmorHead);
                    ItemTypeList.Add(ItemType.Chest);
                    break;
                }
            case ItemType.Arm:
                ItemTypeList.Add(ItemType.Arm);
                break;
            case ItemType.Material:
                ItemTypeList.Add(ItemType.Material);
                break;
            case ItemType.Consume:
                ItemTypeList.Add(ItemType.Consume);
                break;
            case ItemType.Chest:
                ItemTypeList.Add(ItemType.Chest);
                break;
            case ItemType.AddHead:
                ItemTypeList.Add(ItemType.AddHead);
                break;
            case ItemType.PieceItem:
                GameObject.FindObjectOfType<UI_Bag>().CurrBagItemNum.gameObject.SetActive(false);
                ItemTypeList.Add(ItemType.PieceItem);
                break;
            // Unlisted types leave the list empty, so nothing is loaded.
            default:
                ItemTypeList.Clear();
                break;
        }
        if (ItemTypeList.Count <= 0)
            return;
        GameGlobal.curBagItemBtn = this.gameObject;
        // GameGlobal holds this same list object, so a later Clear on either side empties both.
        GameGlobal.SelectItemTypeList = ItemTypeList;
        GameGlobal.LoadInventoryBag(ItemTypeList, true);
    }
 }
