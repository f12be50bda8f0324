/*
 * On press, selects a command slot the same way a first click on CommandPos does, then raises this
 * slot's widgets above the others. Highlighting goes through the editor's CommandPos list. Depth
 * changes go over every CommandPosPress in the scene, matched by CommandIndex. Both components
 * must therefore share an index for the same slot.
 */
using UnityEngine;
using Robot;

public class CommandPosPress : MonoBehaviour
{
    public int CommandIndex = -1;
    public GameObject SelectAlpha;
    public GameObject HeadImg;
    public GameObject HeadKuang;
    public GameObject NameBg;
    public GameObject NameLbl;
    public GameObject XianFengIcon;

    void OnPress()
    {
        for (int i = 0; i < 6; ++i)
        {
            if (FindObjectOfType<UI_TeamEdit>().PosList[i].GetComponent<CommandPos>().CommandIndex != CommandIndex)
                FindObjectOfType<UI_TeamEdit>().PosList[i].GetComponent<CommandPos>().SelectAlpha.SetActive(false);
            else
                FindObjectOfType<UI_TeamEdit>().PosList[i].GetComponent<CommandPos>().SelectAlpha.SetActive(true);
        }

        // Only an occupied slot becomes the pending selection in GameGlobal; an empty one loses
        // its highlight.
        if (GameGlobal.CommandPosGroup[CommandIndex] != -1)
        {
            GameGlobal.IsSelectCommand = true;
            GameGlobal.SelectCommandPos = CommandIndex;
        }
        else
        {
            SelectAlpha.SetActive(false);
        }

        CommandPosPress[] items = FindObjectsOfType<CommandPosPress>();
        foreach (CommandPosPress item in items)
        {
            // The pressed slot draws at depths 26 to 29 and the others at 9 to 11. Each frame and
            // name background stays one below its image and label, and the first-attacker icon is
            // on top.
            if (item.CommandIndex == CommandIndex)
            {
                item.HeadImg.GetComponent<UITexture>().depth = 27;
                item.HeadKuang.GetComponent<UITexture>().depth = 26;
                item.NameLbl.GetComponent<UILabel>().depth = 27;
                item.NameBg.GetComponent<UITexture>().depth = 26;
                item.XianFengIcon.GetComponent<UITexture>().depth = 29;
            }
            else
            {
                item.HeadImg.GetComponent<UITexture>().depth = 10;
                item.HeadKuang.GetComponent<UITexture>().depth = 9;
                item.NameLbl.GetComponent<UILabel>().depth = 10;
                item.NameBg.GetComponent<UITexture>().depth = 9;
                item.XianFengIcon.GetComponent<UITexture>().depth = 11;
            }
        }
    }

    public void SetSelectMachineInfo()
    {
    }
}
