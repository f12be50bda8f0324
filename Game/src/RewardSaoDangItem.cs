/*
 * Groups four lists of reward-slot objects (item, image, name, count), each starting empty;
 * nothing here keeps them the same length.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardSaoDangItem : MonoBehaviour
{
    public List<GameObject> RewardItemList = new List<GameObject>();
    public List<GameObject> RewardImgList = new List<GameObject>();
    public List<GameObject> RewardNameList = new List<GameObject>();
    public List<GameObject> RewardNumList = new List<GameObject>();
}
