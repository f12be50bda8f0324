/*
 * Holds scene references to the team, bag and role buttons.
 */
using UnityEngine;

public class UI_MainBtn : MonoBehaviour
{
    public GameObject TeamBtn;
    public GameObject BagBtn;
    public GameObject RoleBtn;
}
