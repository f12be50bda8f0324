/*
 * Watches this object's UIScrollView and SpringPanel and triggers a page load for the screen named
 * by EventName when the panel springs back near its target. Start caches the scroll view and its
 * movement axis. Update polls until a SpringPanel is attached to this object, then, each frame,
 * measures the squared distance from the local position to the panel's target and calls LoadMore
 * while the panel is enabled and within 50 units. LoadMore uses the sign of the offset along the
 * movement axis to pass 1 or -1 to GameGlobal.DoSomethingBeforeLoadMore, gated by
 * GameGlobal.isCouldLoadMore or isCouldLoadLess, and then asks the matching loader or screen to
 * rebuild its list.
 */
using UnityEngine;

public class LoadMoreEvent : MonoBehaviour {
    /// <summary>
    /// Chooses the case in LoadMore and must match one of its strings for the current axis exactly;
    /// the empty default matches none, so nothing loads.
    /// </summary>
    public string EventName = string.Empty;
    /// <summary>
    /// Public, but Start overwrites it with the scroll view's own movement, so an inspector value
    /// is not kept; only Horizontal and Vertical lead to any loading.
    /// </summary>
    public UIScrollView.Movement curMovement;

    /// <summary>
    /// Squared distance, so the 2500 threshold in Update means 50 units.
    /// </summary>
    private float curDistance;
    /// <summary>
    /// Null until Update finds a SpringPanel on this object; once cached it is not fetched again.
    /// </summary>
    private SpringPanel curSpringPanel;
    private UIScrollView curScrowView;
    public GameObject LeftShanShuoIcon;
    public GameObject RightShanShuoIcon;

    // Use this for initialization
    void Start () {
        // A UIScrollView must sit on the same object, or the next line throws a
        // NullReferenceException.
        curScrowView = transform.GetComponent<UIScrollView>();
        curMovement = curScrowView.movement;
    }
	
	// Update is called once per frame
	void Update () {
        if (curSpringPanel != null) {
            // SqrMagnitude avoids a square root: an offset of (30, 40, 0) gives 2500, which is not
            // below 2500, so nothing loads, while (30, 39, 0) gives 2421 and does load.
            curDistance = Vector3.SqrMagnitude(transform.localPosition - curSpringPanel.target);
            // A cached but disabled panel does not trigger loading. Nothing here stops LoadMore
            // from running on several frames in a row; only the GameGlobal flags gate it.
            if (curSpringPanel.enabled && curDistance < 2500) {
                LoadMore();
            }
        } else {
            // Keeps polling every frame until the component exists, so the distance check starts
            // on the frame after it is found.
            if (transform.GetComponent<SpringPanel>() != null) {
                curSpringPanel = transform.GetComponent<SpringPanel>();
            }
        }
    }

    /// <summary>
    /// Runs each time Update finds the panel close to its target. Each case follows one pattern:
    /// read the sign of the offset, check the flag for that direction, call
    /// DoSomethingBeforeLoadMore with 1 or -1, then reload the list.
    /// </summary>
    private void LoadMore() {
        if (curMovement == UIScrollView.Movement.Horizontal) {
            #region 水平
            switch (EventName) {
                case "LoadMoreInBag":
                    // For horizontal views, a position left of the target means 1: x = -300 with
                    // target -280 gives -20, so the isCouldLoadMore branch runs. An offset of
                    // exactly zero runs neither branch.
                    if (transform.localPosition.x - curSpringPanel.target.x < 0) {
                        // The return leaves LoadMore entirely, so no reload happens in that
                        // direction while the flag is false.
                        if (!GameGlobal.isCouldLoadMore) {
                            return;
                        }

                        GameGlobal.DoSomethingBeforeLoadMore(1, false);
                        // With no item types selected, the bag shows sellable items; otherwise it
                        // reloads the inventory filtered by the selected types. The same choice is
                        // made for both directions.
                        if (GameGlobal.SelectItemTypeList.Count == 0) {
                            GameGlobal.LoadCouldSellItem(false);
                        } else {
                            GameGlobal.LoadInventoryBag(GameGlobal.SelectItemTypeList, false);
                        }
                    } else if (transform.localPosition.x - curSpringPanel.target.x > 0) {
                        if (!GameGlobal.isCouldLoadLess) {
                            return;
                        }

                        GameGlobal.DoSomethingBeforeLoadMore(-1, false);
                        if (GameGlobal.SelectItemTypeList.Count == 0) {
                            GameGlobal.LoadCouldSellItem(false);
                        } else {
                            GameGlobal.LoadInventoryBag(GameGlobal.SelectItemTypeList, false);
                        }
                    }
                    break;
                case "LoadMoreInTeam":
                    if (transform.localPosition.x - curSpringPanel.target.x < 0) {
                        if (!GameGlobal.isCouldLoadMore) {
                            return;
                        }

                        GameGlobal.DoSomethingBeforeLoadMore(1, false);
                        // Both directions reload the equipment list for the currently selected
                        // equipment position, with the same arguments.
                        GameGlobal.LoadEquipItem(GameGlobal.SelectEquipPos, true);
                    } else if (transform.localPosition.x - curSpringPanel.target.x > 0) {
                        if (!GameGlobal.isCouldLoadLess) {
                            return;
                        }

                        GameGlobal.DoSomethingBeforeLoadMore(-1, false);
                        GameGlobal.LoadEquipItem(GameGlobal.SelectEquipPos, true);
                    }
                    break;
                case "LoadMoreInMachineBag":
                    if (transform.localPosition.x - curSpringPanel.target.x < 0) {
                        if (!GameGlobal.isCouldLoadMore) {
                            return;
                        }

                        GameGlobal.DoSomethingBeforeLoadMore(1, false);

                        // FindObjectOfType searches the scene for an active UI_MachineBag; the
                        // reload is skipped when there is none.
                        UI_MachineBag machineBagCtrl = FindObjectOfType<UI_MachineBag>();
                        if (machineBagCtrl != null) {
                            machineBagCtrl.LoadMachineBagItem(false);
                        }
                    } else if (transform.localPosition.x - curSpringPanel.target.x > 0) {
                        if (!GameGlobal.isCouldLoadLess) {
                            return;
                        }

                        GameGlobal.DoSomethingBeforeLoadMore(-1, false);

                        UI_MachineBag machineBagCtrl = FindObjectOfType<UI_MachineBag>();
                        if (machineBagCtrl != null) {
                            machineBagCtrl.LoadMachineBagItem(false);
                        }
                    }
                    break;
                case "LoadMoreInMachinePiece":
                    if (transform.localPosition.x - curSpringPanel.target.x < 0) {
                        if (!GameGlobal.isCouldLoadMore) {
                            return;
                        }

                        // The machine asset list is cleared before the page step and the shard
                        // reload, in both directions.
                        GameGlobal.MachineAssestList.Clear();

                        GameGlobal.DoSomethingBeforeLoadMore(1, false);
                        GameGlobal.LoadMachineShardItem(false);
                    } else if (transform.localPosition.x - curSpringPanel.target.x > 0) {
                        if (!GameGlobal.isCouldLoadLess) {
                            return;
                        }

                        GameGlobal.MachineAssestList.Clear();

                        GameGlobal.DoSomethingBeforeLoadMore(-1, false);
                        GameGlobal.LoadMachineShardItem(false);
                    }
                    break;
                case "LoadMoreInShop":
                    if (transform.localPosition.x - curSpringPanel.target.x < 0) {
                        if (!GameGlobal.isCouldLoadMore) {
                            return;
                        }

                        GameGlobal.DoSomethingBeforeLoadMore(1, false);

                        // The shop screen is looked up in the scene each time and asked to rebuild
                        // its list.
                        UI_Shop shopCtrl = FindObjectOfType<UI_Shop>();
                        shopCtrl.OpenShopList(false);
                    } else if (transform.localPosition.x - curSpringPanel.target.x > 0) {
                        if (!GameGlobal.isCouldLoadLess) {
                            return;
                        }

                        GameGlobal.DoSomethingBeforeLoadMore(-1, false);

                        UI_Shop shopCtrl = FindObjectOfType<UI_Shop>();
                        shopCtrl.OpenShopList(false);
                    }
                    break;
            }
            #endregion
        } else if (curMovement == UIScrollView.Movement.Vertical) {
            #region 垂直
            switch (EventName) {
                case "LoadMoreInAnalyze":
                    // Vertical views use the opposite sign: y = 420 with target 400 gives 20 > 0,
                    // which takes the isCouldLoadMore branch with 1.
                    if (transform.localPosition.y - curSpringPanel.target.y > 0) {
                        if (!GameGlobal.isCouldLoadMore) {
                            return;
                        }

                        GameGlobal.DoSomethingBeforeLoadMore(1, false);

                        // Each vertical case finds its screen in the scene and calls its list
                        // loader with false, after the page step has been recorded.
                        UI_Analyze analyzeCtrl = FindObjectOfType<UI_Analyze>();
                        analyzeCtrl.LoadHandAnalyzeItem(false);
                    } else if (transform.localPosition.y - curSpringPanel.target.y < 0) {
                        if (!GameGlobal.isCouldLoadLess) {
                            return;
                        }

                        GameGlobal.DoSomethingBeforeLoadMore(-1, false);

                        UI_Analyze analyzeCtrl = FindObjectOfType<UI_Analyze>();
                        analyzeCtrl.LoadHandAnalyzeItem(false);
                    }
                    break;
                case "LoadMoreInMail":
                    if (transform.localPosition.y - curSpringPanel.target.y > 0) {
                        if (!GameGlobal.isCouldLoadMore) {
                            return;
                        }

                        GameGlobal.DoSomethingBeforeLoadMore(1, false);

                        UI_Mail mailCtrl = FindObjectOfType<UI_Mail>();
                        mailCtrl.OpenMailList(false);
                    } else if (transform.localPosition.y - curSpringPanel.target.y < 0) {
                        if (!GameGlobal.isCouldLoadLess) {
                            return;
                        }

                        GameGlobal.DoSomethingBeforeLoadMore(-1, false);

                        UI_Mail mailCtrl = FindObjectOfType<UI_Mail>();
                        mailCtrl.OpenMailList(false);
                    }
                    break;
                case "LoadMoreInRanking":
                    if (transform.localPosition.y - curSpringPanel.target.y > 0) {
                        if (!GameGlobal.isCouldLoadMore) {
                            return;
                        }

                        GameGlobal.DoSomethingBeforeLoadMore(1, false);

                        UI_Ranking rankingCtrl = FindObjectOfType<UI_Ranking>();
                        rankingCtrl.LoadRankItem(false);
                    } else if (transform.localPosition.y - curSpringPanel.target.y < 0) {
                        if (!GameGlobal.isCouldLoadLess) {
                            return;
                        }

                        GameGlobal.DoSomethingBeforeLoadMore(-1, false);

                        UI_Ranking rankingCtrl = FindObjectOfType<UI_Ranking>();
                        rankingCtrl.LoadRankItem(false);
                    }
                    break;
                case "LoadMoreInFriend":
                    if (transform.localPosition.y - curSpringPanel.target.y > 0) {
                        if (!GameGlobal.isCouldLoadMore) {
                            return;
                        }

                        GameGlobal.DoSomethingBeforeLoadMore(1, false);

                        UI_Friend friendCtrl = FindObjectOfType<UI_Friend>();
                        friendCtrl.OpenFriendList(false);
                    } else if (transform.localPosition.y - curSpringPanel.target.y < 0) {
                        if (!GameGlobal.isCouldLoadLess) {
                            return;
                        }

                        GameGlobal.DoSomethingBeforeLoadMore(-1, false);

                        UI_Friend friendCtrl = FindObjectOfType<UI_Friend>();
                        friendCtrl.OpenFriendList(false);
                    }
                    break;
                case "LoadMoreInOtherAchieve":
                    if (transform.localPosition.y - curSpringPanel.target.y > 0) {
                        if (!GameGlobal.isCouldLoadMore) {
                            return;
                        }

                        GameGlobal.DoSomethingBeforeLoadMore(1, false);

                        UI_Achievement achieveCtrl = FindObjectOfType<UI_Achievement>();
                        achieveCtrl.OpenOtherAchieveList(false);
                    } else if (transform.localPosition.y - curSpringPanel.target.y < 0) {
                        if (!GameGlobal.isCouldLoadLess) {
                            return;
                        }

                        GameGlobal.DoSomethingBeforeLoadMore(-1, false);

                        UI_Achievement achieveCtrl = FindObjectOfType<UI_Achievement>();
                        achieveCtrl.OpenOtherAchieveList(false);
                    }
                    break;
            }
            #endregion
        }
    }

    /// <summary>
    /// Returns at once unless both icons are assigned.
    /// </summary>
    public void ShanShuoEvent(bool isEnable) {
        if (RightShanShuoIcon == null || LeftShanShuoIcon == null) {
            return;
        }

        // Disabling hides both icons and returns before curSpringPanel is read, so it works before
        // any SpringPanel has been found.
        if (!isEnable) {
            RightShanShuoIcon.SetActive(false);
            LeftShanShuoIcon.SetActive(false);
            return;
        }

        // With isEnable true, curSpringPanel is dereferenced, so it must already be cached.
        if (curMovement == UIScrollView.Movement.Horizontal) {
            if (transform.localPosition.x - curSpringPanel.target.x < 0) {
            } else if (transform.localPosition.x - curSpringPanel.target.x > 0) {
            }
        } else if (curMovement == UIScrollView.Movement.Vertical) {
            if (transform.localPosition.y - curSpringPanel.target.y < 0) {
            } else if (transform.localPosition.y - curSpringPanel.target.y > 0) {
            }
        }
    }
}
