/*
 * Holds two GameObject references set in the Inspector, with no logic.
 */
using UnityEngine;

public class CardPos : MonoBehaviour
{
    public GameObject ZhengPoint;
    public GameObject FanPoint;
}
