/*
 * One chapter button on a draggable map. A click hides the city panels, stores starID and runs the
 * position tween. UpdateStar links the drag camera. It enables the button if any recorded or
 * attackable battle belongs to this chapter, and otherwise shows a cover and disables the button.
 */
using UnityEngine;
using Robot;

public class StarLevel : MonoBehaviour
{

    public bool isShowEffect ;

    public int starID = -1;

    public void OnClick()
    {
        GameGlobal.HideMainCityBtnPanel();
        GameGlobal.HideOtherCityBtnPanel();
        GameGlobal.starID = starID;
        GameGlobal.TweenPositionChange();
    }
    public void UpdateStar()
    {
        // The link is made only when both the component and an object named "mCamera" exist.
        if (GetComponent<UIDragCamera>() && GameObject.Find("mCamera"))
        {
            GetComponent<UIDragCamera>().draggableCamera = GameObject.Find("mCamera")
                .GetComponent<UIDraggableCamera>();
        }

        isShowEffect = false;
        bool isShowNameBack = false;

        // Each update stops the name's color tween and resets its color to white.
        Transform NameTra = transform.FindChild("Name");
        GameObject Cover = Common.Helper.FindChild(gameObject, "Cover");

        if (NameTra != null)
        {
            if (NameTra.GetComponent<TweenColor>() != null)
                NameTra.GetComponent<TweenColor>().enabled = false;
            NameTra.GetComponent<UITexture>().color = Color.white;
        }

        //显示挑战章节
        foreach (int key in Hero.playerData.battleData.BattleList.Keys)
        {
            // Battle IDs hold the chapter in the hundreds: battle 305 belongs to starID 3, because
            // 305 / 100 is 3.
            if (key / 100 != starID)
                continue;
            isShowNameBack = true;
            break;
        }

        //显示解锁章节
        foreach (int key in Hero.playerData.battleData.CanAttackBattleIDList)
        {
            if (key / 100 != starID)
                continue;
            isShowNameBack = true;
            break;
        }

        if (isShowNameBack)
        {
            isShowEffect = true;
            // A child named Cover must exist, because it is used without a null check.
            Cover.SetActive(false);
            gameObject.GetComponent<UIButton>().isEnabled = true;
        }
        else
        {
            Cover.SetActive(true);
            gameObject.GetComponent<UIButton>().isEnabled = false;
        }

        // A covered chapter gets its own drag component once, so the map can still be dragged over
        // a locked chapter. Later updates reuse that component.
        if (Cover.activeSelf && Cover.GetComponent<UIDragCamera>() == null)
        {
            Cover.AddComponent<UIDragCamera>();

            Cover.GetComponent<UIDragCamera>().draggableCamera = 
                GameObject.Find("mCamera").GetComponent<UIDraggableCamera>();
        }

    }
}
