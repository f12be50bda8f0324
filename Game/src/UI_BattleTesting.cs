/*
 * Holds two public object references, Select and Detail, with no behaviour of its own.
 */
using UnityEngine;

public class UI_BattleTesting : MonoBehaviour
{
    public GameObject Select;
    public GameObject Detail;
}
