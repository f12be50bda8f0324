/*
 * Controls the dialogue box: OpenTalk and CloseTalk switch its camera and collider on and off, and
 * a click asks UI_TalkList for the next line.
 */
using UnityEngine;

public class UI_Talk : MonoBehaviour {

    public GameObject TalkCamera;
    public GameObject TalkPos;
    public GameObject Head;
    public UILabel TalkName;
    public UILabel TalkStr;

    void OnEnable()
    {
        // Each enable starts the box closed, with the text 960 wide and the arrow reset to no
        // rotation and a scale of 200.
        CloseTalk();
        TalkStr.SetDimensions(960,TalkStr.height);
        

        GameObject curArrow = Common.Helper.FindChild(gameObject, "Arrow");
        if (curArrow != null)
        {
            curArrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
            curArrow.transform.localScale = new Vector3(200, 200, 200);
        }
    }

    public void OpenTalk()
    {
        TalkCamera.SetActive(true);
        // The collider is what lets this object receive the click that OnClick handles.
        collider.enabled = true;
        TalkCamera.GetComponent<UICamera>().enabled = true;
    }

    public void CloseTalk()
    {
        TalkCamera.SetActive(false);
        collider.enabled = false;
    }

    public void OnClick()
    {

        
        UI_TalkList CurTalkList = FindObjectOfType(typeof(UI_TalkList)) as UI_TalkList;
        CurTalkList.OpenNextTalk();

    }

}
