/*
 * Holds inspector references to a hero panel's marks and buttons, plus curMachineIndex defaulting
 * to -1. Start and Update are empty, so the class adds no behavior.
 */
using UnityEngine;
using Robot;

public class PlayerInfo : MonoBehaviour 
{
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {

    }

	public GameObject LeftMark;
	public GameObject RightMark;
    public int curMachineIndex = -1;
    public GameObject CloseBtn;
	public GameObject ChangeMachineBtn;
    public GameObject AdvanceBtn;
	public GameObject LevelUpBtn;

    public GameObject EatBtn;
}
