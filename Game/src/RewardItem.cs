/*
 * Holds the sprite and name label references for one displayed reward entry.
 */
using UnityEngine;

public class RewardItem : MonoBehaviour {

    public UISprite RewardSprite;
    public UILabel GoodsName;
}
