/*
 * Test component that builds a character out of separate equipment parts. EquipAllItem copies each
 * named part from EquipObj under this object. ResetEquip then merges the skinned meshes of the
 * listed parts into one SkinnedMeshRenderer on this object, matching bones by name. On the first
 * mouse click, BombArmourIndex gives six parts a static MeshFilter and MeshRenderer, removes them
 * from the merged mesh and explodes them.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestEquip : MonoBehaviour
{
    /// <summary>
    /// These working lists are cleared and refilled on every ResetEquip call, so they only ever
    /// hold the last merge.
    /// </summary>
    private List<CombineInstance> combineInstances = new List<CombineInstance>();
    private List<Material> materials = new List<Material>();
    private List<Transform> bones = new List<Transform>();
    //骨骼
    public GameObject EquipObj;
    /// <summary>
    /// One material is applied to the whole merged mesh, whatever material each part had.
    /// </summary>
    public Material EquipMeterial;
    /// <summary>
    /// Maps each part name to the object it was copied from under EquipObj. ResetEquip merges
    /// exactly the entries in this map.
    /// </summary>
    private Dictionary<string, GameObject> EquipItems = new Dictionary<string, GameObject>();
    /// <summary>
    /// Every transform under this object, filled in EquipAllItem. ResetEquip uses it to look up
    /// bones by name, so EquipAllItem has to run first.
    /// </summary>
    private Transform[] AllBones;
    #region UnityFun
    void Start()
    {
        EquipAllItem();
    }

    /// <summary>
    /// Counts clicks. Only the first click (index 0) does anything; later clicks only increase the
    /// counter.
    /// </summary>
    private int MoveIndex = 0;
    void Update()
    {
        //按顺序拆卸
        if (Input.GetMouseButtonDown(0))
        {
            switch(MoveIndex)
            {
                case 0:
                    //爆炸右腿
                    BombArmourIndex("robot_111_r_leg");
                    //爆炸右臂
                    BombArmourIndex("robot_111_r_arm");
                    //爆炸左腿
                    BombArmourIndex("robot_111_l_leg");
                    //爆炸左臂
                    BombArmourIndex("robot_111_l_arm");
                    //爆炸头部
                    BombArmourIndex("robot_111_head");
                    //爆炸身体
                    BombArmourIndex("robot_111_body");
                    break;
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    break;
            }
            MoveIndex += 1;
        }
    }
    #endregion
    #region NormalFun
    public void BombArmourIndex(string part)
    {
        // The part is searched under this object, where EquipItem bound its copies. A missing part
        // is skipped without error.
        GameObject part_r_leg = Common.Helper.FindChild(this.gameObject, part);
        if (part_r_leg == null)
        {
            return;
        }
        // The part gets a MeshFilter and MeshRenderer with the same shared mesh and material as
        // its skinned renderer, so it can be drawn and exploded as an object of its own.
        Material equipMat = part_r_leg.GetComponent<SkinnedMeshRenderer>().sharedMaterial;
        Mesh equipMesh = part_r_leg.GetComponent<SkinnedMeshRenderer>().sharedMesh;
        MeshFilter filter1 = part_r_leg.AddComponent<MeshFilter>();
        filter1.sharedMesh = equipMesh;
        MeshRenderer part_r_legRender = part_r_leg.AddComponent<MeshRenderer>();
        part_r_legRender.sharedMaterial = equipMat;
        // Taking the part out of the map and merging again removes its geometry from the combined
        // mesh on this object.
        if (EquipItems.ContainsKey(part))
        {
            EquipItems.Remove(part);
            ResetEquip();
        }
        GameGlobal.Explode(part_r_leg, 0.2f);
    }
    /// 装备全部装备
    public void EquipAllItem()
    {
        // Clearing first makes the map hold only the parts equipped by this call.
        EquipItems.Clear();

        // The bone list is collected before the parts are bound, so transforms that come from the
        // bound copies are not in it.
        AllBones = this.GetComponentsInChildren<Transform>();
        EquipItem("robot_head");
        EquipItem("robot_body");
        EquipItem("robot_l_arm");
        EquipItem("robot_r_arm");
        EquipItem("robot_l_leg");
        EquipItem("robot_r_leg");

        EquipItem("robot_111_r_leg");
        EquipItem("robot_111_r_arm");
        EquipItem("robot_111_l_leg");
        EquipItem("robot_111_l_arm");
        EquipItem("robot_111_head");
        EquipItem("robot_111_body");
        ResetEquip();
    }

    private void EquipItem(string szItemName)
    {
        //获取从装备根骨骼开始找的骨骼
        GameObject resObj = Common.Helper.FindChild(EquipObj, szItemName);
        if (resObj == null)
        {
            return;
        }
        // The part is copied, not moved, so EquipObj keeps its original.
        GameObject item = Instantiate(resObj) as GameObject;
        //绑定到从角色根骨骼开始找的该骨骼在角色上的位置
        Common.Helper.Bind(this.transform, item, false);
        // Instantiate adds "(Clone)" to the name, which is 7 characters. Cutting them off gives
        // the copy the same name that BombArmourIndex searches for.
        item.name = item.name.Substring(0, item.name.Length - 7);
        EquipItems[szItemName] = resObj;
    }

    /// <summary>
    /// Rebuilds this object's SkinnedMeshRenderer from the current map, adding the component if it
    /// is missing. With an empty map, it assigns an empty mesh and no bones.
    /// </summary>
    private void ResetEquip()
    {
        SkinnedMeshRenderer renderer = this.gameObject.GetComponent<SkinnedMeshRenderer>();
        if (renderer == null)
        {
            renderer = this.gameObject.AddComponent<SkinnedMeshRenderer>();
        }
        combineInstances.Clear();
        bones.Clear();
        foreach (GameObject obj in EquipItems.Values)
        {
            SkinnedMeshRenderer smr = obj.GetComponent<SkinnedMeshRenderer>();

            // One CombineInstance per submesh. Together with mergeSubMeshes set to true, this
            // makes one single-submesh mesh that fits the single material.
            for (int sub = 0; sub < smr.sharedMesh.subMeshCount; sub++)
            {
                CombineInstance ci = new CombineInstance();
                ci.mesh = smr.sharedMesh;
                ci.subMeshIndex = sub;
                ci.transform = smr.gameObject.transform.localToWorldMatrix;
                combineInstances.Add(ci);
            }

            //骨骼绑定
            foreach (Transform bone in smr.bones)
            {
                foreach (Transform Srcbone in AllBones)
                {
                    if (Srcbone.name != bone.name) continue;
                    bones.Add(Srcbone);
                    break;
                }
            }
        }

        renderer.sharedMesh = new Mesh();
        // With useMatrices false, CombineMeshes keeps each mesh's vertices in their own space and
        // does not use the stored transforms.
        renderer.sharedMesh.CombineMeshes(combineInstances.ToArray(), true, false);//将组合实例中的mesh融合到一起
        renderer.bones = bones.ToArray();
        renderer.sharedMaterial = EquipMeterial;
    }
    #endregion
}
