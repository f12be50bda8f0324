/*
 * Shows a waiting overlay only after RelayTime seconds of updates have passed.
 */
using UnityEngine;

public class UI_Send : MonoBehaviour {
	
	public GameObject ContinnedingLabel;
	public GameObject BackGround;
	public GameObject LoadingIcon;
	public float RelayTime = 1.0f;
	
	private void Awake()
	{
		BackGround.SetActive(false);
		LoadingIcon.SetActive(false);
		ContinnedingLabel.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		RelayTime -= Time.deltaTime;
		if(RelayTime > 0)
		{
			return;
		}
		
		// Infinity minus any frame time stays infinite, so the overlay is switched on only once.
		RelayTime = float.PositiveInfinity;
		
		BackGround.SetActive(true);
		LoadingIcon.SetActive(true);
		ContinnedingLabel.SetActive(true);
	}
}
