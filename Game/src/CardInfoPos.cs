/*
 * Keeps this UI object over a point in the 3D card view. UpdateInfo finds both cameras by name,
 * places the object, and then fills the name label and stars from the machine definition. After
 * that, Update repositions the object every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Robot;
using Common;

public class CardInfoPos : MonoBehaviour
{
    private Vector3 pos2 = Vector3.zero;
    private Vector3 pos = Vector3.zero;
    private GameObject curCamera_Card;//3D卡片摄像机
    private GameObject curUI_Camera;//UI摄像机
    public GameObject NamePos;
    public UILabel NameLabel;
    public int MachineDefID;
    public List<GameObject> StarList = new List<GameObject>();

    void Update()
    {
        // Nothing moves until UpdateInfo has found both cameras.
        if (curCamera_Card == null || curUI_Camera == null)
        {
            return;
        }
        //定位摄像机之中位置
        UpdatePos();
    }

    public void UpdateInfo()
    {
        curCamera_Card = GameObject.Find("Camera_Card");
        if (curCamera_Card == null)
        {
            return;
        }
        curUI_Camera = GameObject.Find("Camera_2D");
        if (curUI_Camera == null)
        {
            return;
        }
        //定位摄像机之中位置
        UpdatePos();
        //名字信息
        if (MachineParser.MachineDefInfos.ContainsKey(MachineDefID) == false)
        {
            return;
        }
        MachineDef curDef = MachineParser.MachineDefInfos[MachineDefID];
        NameLabel.text = curDef.MachineName;
        foreach (GameObject mObj in StarList)
        {
            mObj.SetActive(false);
            // Only the star whose 1-based position equals itemLevel stays active. For example,
            // itemLevel 3 leaves only StarList[2] on, while 0 or a level past the list end leaves
            // all of them hidden.
            if (StarList.IndexOf(mObj) + 1 == (int)curDef.itemLevel)
            {
                mObj.SetActive(true);
            }
        }
    }
    private void UpdatePos()
    {
        // Projects NamePos into the card camera's 0–1 viewport space, then maps that same viewport
        // point through the UI camera, so this object lines up on screen with NamePos.
        pos = curCamera_Card.GetComponent<Camera>().WorldToViewportPoint(NamePos.transform.position);
        pos2 = curUI_Camera.GetComponent<Camera>().ViewportToWorldPoint(pos);
        pos2.z = 0;
        transform.position = pos2;
        // Moves the object 60 local units below the projected point.
        transform.localPosition -= Vector3.up * 60;
    }
}
