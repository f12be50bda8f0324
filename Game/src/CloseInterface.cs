/*
 * Handles a close click: it destroys any UI_Back object and then the assigned interface. Unless
 * OpenMainCity is false, it first reactivates the main city UI, city object, main button and
 * camera scripts and removes Ore_3D. It returns without closing anything if the interface is unset
 * or either main city global is missing.
 */
using UnityEngine;

/// <summary>
/// Close ui.
/// </summary>
public class CloseInterface : MonoBehaviour {

    public GameObject CloaseInterface;
    public bool OpenMainCity = true;

	public void OnClick(){
	
		GameObject UI_Back = GameObject.Find("UI_Back");
		if(UI_Back!=null)
			Destroy(UI_Back);

        if (CloaseInterface == null)
            return;
        if (!OpenMainCity)
        {
            CloaseInterface.SetActive(false);
            Destroy(CloaseInterface);
            return;
        }
        
		 // If either global is null, the method returns here and the interface stays open.
		 if(GameGlobal.UI_MainCity==null||GameGlobal.CityObj==null)return;
		MainCityRotation MainR = FindObjectOfType<MainCityRotation>();
		MainCityChangeCameraPos MainCh = FindObjectOfType<MainCityChangeCameraPos>();
		if(MainR!=null){
			MainR.enabled = true;
		}
		if(MainCh!=null){
			MainCh.enabled = true;
		}
		


		GameGlobal.UI_MainCity.SetActive(true);
		GameGlobal.CityObj.SetActive(true);
		FindObjectOfType<UI_MainCity>().gameObject.SetActive(true);
		FindObjectOfType<UI_MainCity>().UI_MainBtn.SetActive(true);
		GameObject Ore3D = GameObject.Find("Ore_3D");
		if(Ore3D!=null)Destroy(Ore3D);


        // Destroy only takes effect later in the frame, so deactivating first hides the interface
        // right away.
        CloaseInterface.SetActive(false);
        Destroy(CloaseInterface);

	}


}
