using UnityEngine;

public class SetCityObj : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        // Registered in Awake so other scripts' Start can read it.
        GameGlobal.CityObj = gameObject;
	}
}
