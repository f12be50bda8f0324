/*
 * Skip button for the new-player tutorial. On Awake it registers itself in GameGlobal and hides if
 * the tutorial ID is already 200. On click it marks the tutorial finished locally and on the
 * server, clears the tutorial objects, and turns the main-city cameras and controls back on.
 */
using UnityEngine;
using Robot;

public class SkipNewPlayer : MonoBehaviour {

    void Awake()
    {
        // Registered before the hide check, so GameGlobal holds the button even when it starts
        // hidden.
        GameGlobal.SkipNew = gameObject;

        //上线时检测新手引导是否完成，完成则隐藏按钮
        if (Hero.playerData.NewPlayerTeachID == 200)
            gameObject.SetActive(false);
    }

    void OnClick()
    {
        // 200 is the value Awake treats as finished. It is set before the message is built, so the
        // message carries it.
        Hero.playerData.NewPlayerTeachID = 200;

        PK_NewPlayerTeach_CMD send_data = new PK_NewPlayerTeach_CMD();
        send_data.NewPlayerTeachID = Hero.playerData.NewPlayerTeachID;
        Global.Send(send_data, false);

        //隐藏自己
        gameObject.SetActive(false);

        //开启主城里所有的UICamera
        UICamera[] mUiCamera = FindObjectsOfType<UICamera>();
        // Turns on every UICamera found in the scene.
        foreach (UICamera item in mUiCamera)
            item.enabled = true;

        //销毁NewPlayerTeach里的子物体
        GameObject newPlayerTeach = GameObject.Find("NewPlayerTeach");
        if (newPlayerTeach != null)
            Common.Helper.DestroyChildren(newPlayerTeach);

        //更新新手引导的状态
        GameGlobal.UpdateNewPlayerTeachList();

        MainCityRotation mainSphere = FindObjectOfType<MainCityRotation>();
        MainCityChangeCameraPos mainCameraPos = FindObjectOfType<MainCityChangeCameraPos>();

        if (mainSphere != null)
            mainSphere.enabled = true;
        if (mainCameraPos != null)
            mainCameraPos.enabled = true;
         

    }
}
