/*
 * Shows one machine entry: UpdateItem checks that curMachineData is set, machineIndex is within
 * the player's machine list, the definition exists and RobotPos is assigned, then asks
 * GameGlobal.LoadMachine to load the machine and shows the data's name.
 */
using UnityEngine;
using Robot;

public class MachineItem : MonoBehaviour {
    public int machineIndex = -1;
    public int curMachineIndex = -1;
    public int curCommandIndex = -1;

    public MachineData curMachineData;

    public GameObject RobotPos;

    public UILabel MachineName;

    public void UpdateItem() {
        if (curMachineData == null) {
            return;
        }

        if (machineIndex < 0 || machineIndex >= Hero.playerData.MachineDataList.Count) {
            return;
        }

        if (!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID)) {
            return;
        }

        MachineDef machineDef = MachineParser.MachineDefInfos[curMachineData.MachineDefID];

        if (RobotPos == null) {
            return;
        }

        GameGlobal.LoadMachine(machineIndex, true, "RobotPos");

        MachineName.text = curMachineData.name;
    }

    void OnChangeMachine() {
        // A value of -1 skips the range check.
        if (curMachineIndex != -1) {
            if (curMachineIndex < -1 || curMachineIndex >= Hero.playerData.MachineDataList.Count) {
                return;
            }
        }
    }
}
