/*
 * Animates a scroll-style transition between neighbouring map pages. StartJuan on the visible page
 * rolls one rod across, sliding the UIPanel clip offset and the rod frame by frame in Update. 0.3
 * s later, WaitNextMapOpen calls StartKai on the linked page with the same direction, and that
 * page unrolls from the opposite side. When movement ends, MapShow hides the closed page. On the
 * opened page, MapShow restores the camera, rods and panel to the positions stored in UI_StarLevel
 * and re-enables camera input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JuanZhouActivition : MonoBehaviour
{

    public enum JuanZhouDir
    {
        NullType = 0,
        Left = 1,
        Right = 2,
    }

    public enum JuanZhouType
    {
        NullType = 0,
        Open = 1,
        Close = 2,
    }

    /// <summary>
    /// Must be Left or Right before StartJuan is called, because it picks the linked page, the rod
    /// and the stop test; StartKai sets it on the opening page.
    /// </summary>
    public JuanZhouDir curJuanZhouDir;

    public JuanZhouType curJuanZhouType;

    public GameObject LeftBtn;

    public GameObject RightBtn;

    public GameObject LeftConnectMap;

    public GameObject RightConnectMap;

    public GameObject RightAnchor;

    public GameObject RightZhou_1;

    public GameObject LeftAnchor;

    public GameObject LeftZhou_1;


    private GameObject ConnectMap;

    private GameObject MoveZhou;

    public UIPanel mUIPanel;

    public Camera mCamera;

    public float rotateSpeed = 100;

    public float moveSpeed = 10;

    UI_StarLevel curUI_StarLevel;

    bool isMove;

    /// <summary>
    /// Current clip offset x, moved by moveDir * moveSpeed each frame until it passes endXOffset.
    /// </summary>
    float curXOffset = 1;

    float endXOffset;

    float panelWidth;

    float xMCamera;

    float diffXMCamera;

    /// <summary>
    /// +1 or -1; the same value is handed to the linked page so both pages animate the same way.
    /// </summary>
    int moveDir;

    /// <summary>
    /// True during the 0.3 s before the linked page starts; a closing page is hidden only after
    /// both this wait and its own movement have finished.
    /// </summary>
    bool isWaitingNextMap;

    /// <summary>
    /// Arrow buttons appear only toward sides that have a linked page; this also runs when StartKai
    /// activates the page.
    /// </summary>
    void OnEnable()
    {
        LeftBtn.SetActive(true);
        RightBtn.SetActive(true);
        if (LeftConnectMap == null)
        {
            //左边无界,不显示按钮;
            LeftBtn.SetActive(false);
        }

        if (RightConnectMap == null)
        {
            //右边无界,不显示按钮;
            RightBtn.SetActive(false);
        }
    }

    void Start()
    {
        // Overrides the inspector values every time the component starts.
        moveSpeed = 15;
        rotateSpeed = 500;
        curUI_StarLevel = FindObjectOfType<UI_StarLevel>();
    }

    void Update()
    {
        if (!isMove)
        {
            return;
        }
        // The offset and the rod move a fixed amount per frame, while the rod rotation is scaled
        // by Time.deltaTime.
        curXOffset += moveDir * moveSpeed;
        MoveZhou.transform.localPosition += Vector3.right * moveDir * moveSpeed;
        MoveZhou.transform.Rotate(-MoveZhou.transform.up * rotateSpeed * Time.deltaTime * moveDir);

        switch (curJuanZhouDir)
        {
            case JuanZhouDir.Right:

                // The stop test overshoots and then clamps. Example: start 500, end 1210, speed
                // 15; after 47 frames the offset is 1205, and the 48th frame reaches 1220, which
                // is clamped to 1210.
                if (curXOffset > endXOffset)
                {
                    isMove = false;
                    curXOffset = endXOffset;
                }
                break;
            case JuanZhouDir.Left:
                if (curXOffset < endXOffset)
                {
                    isMove = false;
                    curXOffset = endXOffset;
                }
                break;
        }

        mUIPanel.clipOffset = new Vector2(curXOffset, 0);

        // When the close animation ends and the linked page has started, this page is hidden. When
        // the open animation ends, camera input comes back and the moving flag is cleared.
        if (!isMove)
        {
            //动画结束;
            if (curJuanZhouType == JuanZhouType.Close)
            {
                // Update returns early once isMove is false, so this block runs only in the frame
                // movement stops; if the 0.3 s wait is still pending, WaitNextMapOpen calls
                // MapShow later instead.
                if (!isWaitingNextMap)
                {
                    MapShow();
                }
            }
            else if (curJuanZhouType == JuanZhouType.Open)
            {
                GameGlobal.IsJuanZhouMoving = false;
                MapShow(false);
            }
        }
    }

    //动画结束时候触发的回调;
    private void MapShow(bool isClose = true)
    {
        curUI_StarLevel = FindObjectOfType<UI_StarLevel>();
        // With isClose true this page is hidden. With false it finishes an opening by moving the
        // camera back to its rest position and re-enabling the UICamera input that was turned off
        // during the transition. Both paths remove clipping and put the rods and panel back at the
        // UI_StarLevel positions.
        if (isClose)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            //刷新摄像机的位置;
            mCamera.transform.localPosition = curUI_StarLevel.CameraPosition;
            mCamera.GetComponent<UICamera>().enabled = true;
        }
        mUIPanel.clipping = UIDrawCall.Clipping.None;
        LeftZhou_1.transform.localPosition = curUI_StarLevel.LeftZhouPosition;
        RightZhou_1.transform.localPosition = curUI_StarLevel.RightZhouPosition;
        mUIPanel.transform.localPosition = curUI_StarLevel.StarLevelViewPosition;
        curUI_StarLevel.ShowCurEffect();
        //开启水流特效;
        GameObject WaterRoot = Common.Helper.FindChild(gameObject, "WaterRoot");
        if (WaterRoot != null)
        {
            WaterRoot.SetActive(true);
        }
    }

    //开关按钮触发的函数;
    public void StartJuan()
    {
        LeftBtn.SetActive(false);
        RightBtn.SetActive(false);
        // Camera input stays off until the linked page finishes opening and calls MapShow(false).
        xMCamera = mCamera.transform.localPosition.x;
        mCamera.GetComponent<UICamera>().enabled = false;
        // The visible width between the anchors minus a fixed margin, e.g. anchors at -500 and 500
        // give 710; the clip rect is 500 high.
        panelWidth = Mathf.Abs(RightAnchor.transform.localPosition.x - LeftAnchor.transform.localPosition.x) - 290;
        mUIPanel.clipping = UIDrawCall.Clipping.SoftClip;
        mUIPanel.SetRect(xMCamera, 0, panelWidth, 500);
        // The offset starts at minus the left anchor's x, and the closing run shifts it by one
        // panelWidth in moveDir, e.g. from 500 to 1210.
        curXOffset = -LeftAnchor.transform.localPosition.x;
        mUIPanel.clipOffset = new Vector2(curXOffset, 0);

        // Moving right rolls the left rod and hands over to LeftConnectMap; moving left uses the
        // right rod and RightConnectMap.
        if (curJuanZhouDir == JuanZhouDir.Right)
        {
            //右移;
            ConnectMap = LeftConnectMap;
            MoveZhou = LeftZhou_1;
            moveDir = 1;
        }
        else
        {
            //左移;
            ConnectMap = RightConnectMap;
            MoveZhou = RightZhou_1;
            moveDir = -1;
        }

        endXOffset = curXOffset + panelWidth * moveDir;

        // Marks this page as closing, so the end of movement hides it.
        curJuanZhouType = JuanZhouType.Close;

        isWaitingNextMap = true;
        // The linked page starts opening 0.3 s after this one begins closing, so the two
        // animations overlap.
        StartCoroutine(WaitNextMapOpen());

        isMove = true;
        curUI_StarLevel = FindObjectOfType<UI_StarLevel>();
        curUI_StarLevel.HideCurEffect();

        //关闭水流特效;
        GameObject WaterRoot = Common.Helper.FindChild(gameObject, "WaterRoot");
        if (WaterRoot != null)
        {
            WaterRoot.SetActive(false);
        }

    }

    //检查头连头的地图打开时机;
    IEnumerator WaitNextMapOpen()
    {
        yield return new WaitForSeconds(0.3f);
        isWaitingNextMap = false;
        if (ConnectMap != null)
        {
            //开启;
            ConnectMap.GetComponent<JuanZhouActivition>().StartKai(moveDir);
        }
        // Covers the case where this page's movement ended before the wait did, which Update
        // skipped.
        if (!isMove && curJuanZhouType == JuanZhouType.Close)
        {
            MapShow();
        }
    }

    //开启卷轴进入地图动画;
    public void StartKai(int curDir)
    {
        //获得动画的移动方向;
        moveDir = curDir;
        //获得地图视窗的位置;
        curUI_StarLevel = FindObjectOfType<UI_StarLevel>();
        xMCamera = mCamera.transform.localPosition.x;

        // Shifting the panel by the camera's distance from its rest x keeps the incoming page
        // under the current view; MapShow(false) later moves the camera and panel back together.
        diffXMCamera = xMCamera - curUI_StarLevel.CameraPosition.x;

        mUIPanel.transform.localPosition = new Vector3(diffXMCamera, mUIPanel.transform.localPosition.y, mUIPanel.transform.localPosition.z);

        panelWidth = Mathf.Abs(RightAnchor.transform.localPosition.x - LeftAnchor.transform.localPosition.x) - 290;
        mUIPanel.clipping = UIDrawCall.Clipping.SoftClip;
        mUIPanel.SetRect(curUI_StarLevel.CameraPosition.x, 0, panelWidth, 500);
        // The opening run mirrors the closing one: it starts one panelWidth away against moveDir
        // and ends at minus LeftAnchor x, e.g. from -210 up to 500 when moveDir is 1.
        curXOffset = -LeftAnchor.transform.localPosition.x - panelWidth * moveDir;
        endXOffset = -LeftAnchor.transform.localPosition.x;
        mUIPanel.clipOffset = new Vector2(curXOffset, 0);

        // The rod on the far side starts displaced by panelWidth from its rest position and slides
        // back as the page unrolls.
        if (moveDir == 1)
        {
            //左卷轴往右开;
            MoveZhou = RightZhou_1;
            curJuanZhouDir = JuanZhouDir.Right;
            MoveZhou.transform.localPosition = curUI_StarLevel.RightZhouPosition - Vector3.right * panelWidth;
        }
        else
        {
            //右卷轴往左开;
            MoveZhou = LeftZhou_1;
            curJuanZhouDir = JuanZhouDir.Left;
            MoveZhou.transform.localPosition = curUI_StarLevel.LeftZhouPosition + Vector3.right * panelWidth;
        }

        curJuanZhouType = JuanZhouType.Open;

        // Activating the page here triggers OnEnable, which re-evaluates the arrow buttons.
        this.gameObject.SetActive(true);

        isMove = true;

        //关闭水流特效;
        GameObject WaterRoot = Common.Helper.FindChild(gameObject, "WaterRoot");
        if (WaterRoot != null)
        {
            WaterRoot.SetActive(false);
        }
        curUI_StarLevel.OnUpdateStarLevel();
        curUI_StarLevel.HideCurEffect();

    }

}
