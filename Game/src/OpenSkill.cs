/*
 * On click, hides the skill panel objects and refreshes skill info, unless the bound slot holds no
 * skill (ID -1).
 */
using UnityEngine;

public class OpenSkill : MonoBehaviour {

    public SkillItemSlot curSkillItemSlot;

    public void OnClick()
    {
        if (curSkillItemSlot.SkillID == -1)
            return;

        GameObject.Find("Skill").SetActive(false);
        GameObject.Find("SkillDesc").SetActive(false);
        GameObject.Find("CommandSkillViewRoot").SetActive(false);
        GameGlobal.UpdateSkillInfo();
    }
}
