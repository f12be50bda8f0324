/*
 * Finishes a card draw reveal. Finish shows the placeholder and the listed interfaces, then fills
 * the placeholder from the first entry of GameGlobal.newCardPlayData. A machine card instantiates
 * its prefab under OpenObj with the first new machine's data and equipment; an item card sets the
 * sprite. A finish effect is then loaded from an asset bundle in persistent data and attached to
 * OpenObj.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;

public class EggFinish : MonoBehaviour 
{
    public GameObject OpenObj;//显示动物的占位符
    public List<GameObject> OpenInterfaces = new List<GameObject>();
    void Finish() 
    {
        OpenObj.SetActive(true);

        GameObject ui_card = GameObject.Find("UI_Card");

        foreach(GameObject item in OpenInterfaces)
        {
            if (item == null)
            {
                continue;
            }
            item.SetActive(true);
        }

        // Only index 0 of newCardPlayData and NewMachineData is used; other card types go straight
        // to the effect.
        switch(GameGlobal.newCardPlayData[0].curCardPlayData.CardType)
        {
            case CardPlayType.CardPlayType_Machine:
                // An unknown definition returns before the effect is loaded.
                if(MachineParser.MachineDefInfos.ContainsKey(GameGlobal.newCardPlayData[0].curCardPlayData.ObjRandomNum) == false)
                {
                    return;
                }
                MachineDef tempdef = MachineParser.MachineDefInfos[GameGlobal.newCardPlayData[0].curCardPlayData.ObjRandomNum];
                
                // Earlier children are removed so only the new model remains.
                Common.Helper.DestroyChildren(OpenObj);
                GameObject tempObj = Instantiate(Resources.Load(GameGlobal.GameNpcPrefabPath + tempdef.PrefabName, typeof(GameObject))) as GameObject;
                Common.Helper.Bind(OpenObj.transform, tempObj, false);
                tempObj.GetComponent<CharacterStatus>().MachineData = GameGlobal.NewMachineData[0];
                tempObj.GetComponent<CharacterStatus>().EquipAllItem();

                break;
            case CardPlayType.CardPlayType_Item:
                if (ItemParser.ItemDefInfos.ContainsKey(GameGlobal.newCardPlayData[0].curCardPlayData.ObjRandomNum) == false)
                {
                    return;
                }
                ItemDef tempitemdef = ItemParser.ItemDefInfos[GameGlobal.newCardPlayData[0].curCardPlayData.ObjRandomNum];
                OpenObj.GetComponent<UISprite>().spriteName = tempitemdef.ImageName;
                break;
        }


        string bundlePath = Application.persistentDataPath + "/Effect_EggFinish.assetbundle";
        AssetBundle bundle = AssetBundle.CreateFromFile(bundlePath);
        GameObject obj = Instantiate(bundle.mainAsset) as GameObject;
        Common.Helper.Bind(OpenObj.transform, obj, false);//添加特效
        // Unload(false) frees the bundle but keeps the instantiated effect.
        bundle.Unload(false);
    }
}
