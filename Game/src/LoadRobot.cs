/*
 * Loads a robot model under this object only while the object is inside the player camera's
 * viewport, and destroys it once it leaves. Update converts the position to viewport coordinates
 * each frame. Inside the viewport, LoadCurrRobot uses the isCouldLoad flag so that only one
 * background load is queued per entry. Outside it, the flag is reset and the first child is
 * destroyed. The LoadManager later calls the static AfterLoad with the packed parameters, and
 * AfterLoad instantiates the asset bundle's main asset and binds it under the target object.
 */
using System.Collections;

using UnityEngine;
using Robot;

public class LoadRobot : MonoBehaviour {
    public int MachineIndex = -1;
    public int MachineDefID = -1;

    public bool isLoading = false;
    public bool isCouldLoad = false;

    public GameObject PlayerImg;
    public Camera CameraPlayer;

    private Camera curCamera;
    private Vector3 pos = Vector3.zero;
    /// <summary>
    /// Horizontal viewport bounds; vertically a fixed margin of -0.1 to 1.1 is used, so a position
    /// of (0.5, 1.05) still counts as inside.
    /// </summary>
    private float xLeft = 0;
    private float xRight = 1f;

    void Start() {
        isCouldLoad = true;

        if (GameGlobal.CameraPlayer == null) {
            GameGlobal.CameraPlayer = GameObject.Find("Camera_OnlyPlayer");
        }

        curCamera = GameGlobal.CameraPlayer.GetComponent<Camera>();
    }

	void Update () {
        if(curCamera == null){
            return;
        }

        pos =  curCamera.WorldToViewportPoint(this.transform.position);
        if (pos.x < xLeft || pos.x > xRight || pos.y < -0.1f || pos.y > 1.1f)
        {
            isCouldLoad = true;
            if (this.transform.childCount == 0) {
                return;
            }

            // Only the first child is destroyed per frame; since isCouldLoad is now true,
            // re-entering the viewport queues a fresh load.
            Destroy(this.transform.GetChild(0).gameObject);
        }
        else
        {
            LoadCurrRobot();
        }
    }

    private void LoadCurrRobot()
    {
        if (!isCouldLoad)
        {
            return;
        }

        isCouldLoad = false;

        LoadConnectMachine(MachineIndex, MachineDefID, gameObject);
    }

    public void LoadConnectMachine(int Machineindex, int MachineDefID, GameObject RobotPos) {
        GameGlobal.ClearMemory();

        // The order of the list must match the indices read in AfterLoad: 0 is the definition ID,
        // 1 is the parent object, 2 is the machine index.
        ArrayList paramList = new ArrayList();
        paramList.Add(MachineDefID);
        paramList.Add(RobotPos);
        paramList.Add(Machineindex);
        GameObject.FindObjectOfType<LoadManager>().AddBackDownload(AfterLoad, paramList);
    }

    public static void AfterLoad(ArrayList dataList) {
        int machineDefID = (int)dataList[0];
        GameObject RobotPos = (GameObject)dataList[1];
        int Machineindex = (int)dataList[2];

        if (RobotPos == null) {
            return;
        }

        if (!MachineParser.MachineDefInfos.ContainsKey(machineDefID)) {
            return;
        }

        MachineDef machineDef = MachineParser.MachineDefInfos[machineDefID];

        string path = Application.persistentDataPath + "/" + machineDef.PrefabName + ".assetbundle";

        AssetBundle bundle = AssetBundle.CreateFromFile(path);
        GameObject obj = (GameObject)Instantiate(bundle.mainAsset);
        // Unloading with false keeps the already instantiated object alive.
        bundle.Unload(false);

        Common.Helper.DestroyChildren(RobotPos);

        Common.Helper.Bind(RobotPos.transform, obj, false);

        obj.GetComponent<CharacterStatus>().MachineIndex = Machineindex;
        obj.GetComponent<BoxCollider>().enabled = false;

        if (FindObjectOfType<UI_Card>() == null) {
            GameGlobal.ChangeShaderValue(obj, 0.008f);
        } else {
            GameGlobal.ChangeShaderValue(obj, 0.003f);
        }
    }
}
