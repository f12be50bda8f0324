/*
 * Shows a machine's head icon and quality frame. The definition comes from mMachineData's def ID
 * when data is set, or from mMachineDef directly; Clear empties both fields and the icon.
 */
using UnityEngine;
using Robot;

public class SnatchMachineHead : MonoBehaviour {

    public GameObject Image;
    public UILabel NameLabel;

    public MachineData mMachineData;
    public MachineDef mMachineDef;
    public void UpdateHeadInfo()
    {
        Transform Alpha = transform.FindChild("Alpha");
        // The name label is cleared here and never filled.
        NameLabel.text = string.Empty;

        if (mMachineData != null)
        {

            // If the data's def ID is unknown, mMachineDef keeps its previous value, which may be
            // null.
            if (MachineParser.MachineDefInfos.ContainsKey(mMachineData.MachineDefID))
            {
                mMachineDef = MachineParser.MachineDefInfos[mMachineData.MachineDefID];
            }
            GameGlobal.SetItemIcon(Image, mMachineDef.ImageName);

        }
        else
        {
            if (mMachineDef != null)
                GameGlobal.SetItemIcon(Image, mMachineDef.ImageName);
        }

        if (Alpha != null && mMachineDef != null)
        {
            // The frame name is "ItemLevel_" plus the numeric itemLevel, so level 3 gives
            // "ItemLevel_3".
            GameGlobal.SetItemIcon(Alpha.gameObject, "ItemLevel_" + (int)mMachineDef.itemLevel);
        }
    }

    public void Clear()
    {
        mMachineDef = null;
        mMachineData = null;
        NameLabel.text = string.Empty;
        GameGlobal.SetItemIcon(Image , string.Empty);
    }
}
