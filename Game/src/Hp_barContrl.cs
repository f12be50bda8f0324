/*
 * Keeps a health bar over one machine each frame. It places the bar 2.2 units above the machine by
 * mapping through the main camera's viewport into the "Camera_UI" camera. It fills the HP bar and
 * two MP bars, and clears a timed text line. The bar destroys itself when its machine is gone,
 * dead or has no machine definition.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;

public class Hp_barContrl : MonoBehaviour {
    public GameObject Command_Name;

    public GameObject Command_Hp;
    public GameObject Command_Mp;
    public GameObject curMachine;
    public GameObject Command_MoreMp;
    public GameObject HpBg;
	public UILabel FaBaoDec;
	/// <summary>
	/// Seconds left before FaBaoDec is cleared, reset to 2 after each clear.
	/// </summary>
	private float CountDown = 2;
	public List<GameObject> BuffIconList = new List<GameObject>();
	
	public void UpdateItem(GameObject obj)
	{
	}
	
	void Update () {
        if(curMachine == null)
        {
            Destroy(this.gameObject);
			return;
        }
		
		// Counts down only while FaBaoDec has text. Text set now is cleared about 2 seconds later,
		// then the timer resets for the next message.
		if(FaBaoDec.text != string.Empty)
		{
			CountDown -= Time.deltaTime;
			if(CountDown <= 0 )
			{
				FaBaoDec.text = string.Empty;
				CountDown = 2;
			}
		} 
        if(curMachine.GetComponent<CharacterStatus>().IsDead())
        {
            Destroy(this.gameObject);
        }
        Vector3 posForBar = curMachine.transform.position;
        // Maps a point 2.2 units above the machine into main-camera viewport space; the same
        // viewport point is then turned into a UI-camera world position.
        Vector3 posViewBar = Camera.main.WorldToViewportPoint(posForBar + Vector3.up * 2.2f);
        
        GameObject mCameraObj =  GameObject.Find("Camera_UI");
		// Without a "Camera_UI" object this frame, the bar is neither moved nor refilled.
		if(mCameraObj == null)
		{
			return;
		}
        Vector3 CameraPos = mCameraObj.GetComponent<Camera>().ViewportToWorldPoint(posViewBar);

        // Zeroing z keeps the bar on the UI plane whatever depth the viewport conversion produced.
        CameraPos.z = 0;
        gameObject.gameObject.transform.position = CameraPos;
		int machineDefID = 0;
		machineDefID = curMachine.GetComponent<CharacterStatus>().MachineData.MachineDefID;
		
		if(!MachineParser.MachineDefInfos.ContainsKey(machineDefID))
        {
            Destroy(this.gameObject);
			return;
        }
        
        if(Command_Name.activeSelf)
		{
             Command_Name.GetComponent<UILabel>().text = curMachine.GetComponent<CharacterStatus>().MachineData.GetName();
		}
       
        // All three bars are refilled only when every one of them is active.
        if(Command_Hp.activeSelf && Command_Mp.activeSelf && Command_MoreMp.activeSelf)
        {
            // Update HP bar
            float currentHP = curMachine.GetComponent<CharacterStatus>().HP;

            float hpBarWidth = curMachine.GetComponent<CharacterStatus>().MaxHP;
			// If HP exceeds MaxHP, MaxHP is raised to match, so the HP fill never goes above 1.
			if(hpBarWidth < currentHP)
			{
				curMachine.GetComponent<CharacterStatus>().MaxHP = (int)currentHP;
				hpBarWidth = curMachine.GetComponent<CharacterStatus>().MaxHP;
			}
            float currentMP = curMachine.GetComponent<CharacterStatus>().MP;
            Command_Hp.GetComponent<UITexture>().fillAmount = currentHP / hpBarWidth;
            // MP is scaled against 100. Anything over 100 goes to the second bar, so MP 150 gives
            // a main fill of 1.5 and an extra fill of 0.5, and MP 80 leaves the extra bar at 0.
            Command_Mp.GetComponent<UITexture>().fillAmount = currentMP / 100;
            float tmp_MP = currentMP - 100f;
            if (tmp_MP > 0.0f)
            {
                Command_MoreMp.GetComponent<UITexture>().fillAmount = tmp_MP / 100;
            }
            else
            {
                Command_MoreMp.GetComponent<UITexture>().fillAmount = 0;
            }
        }
	}
}
