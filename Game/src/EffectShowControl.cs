/*
 * Shows an effect for a set time. UpdateEffectShow activates the object with a countdown in
 * seconds, and Update deactivates it once the countdown reaches zero. Levels of 41 and above leave
 * it unchanged.
 */
using UnityEngine;
using Robot;

public class EffectShowControl : MonoBehaviour {
    private float startRelay;

	void Start () 
	{
    }

    public void UpdateEffectShow(int curLevelNum, float timeRelay)
    {
        if (curLevelNum >= 41)
        {
            return;
        }
        startRelay = timeRelay;
        gameObject.SetActive(true);
    }

	// Update is called once per frame
	void Update () 
    {
        startRelay -= Time.deltaTime;
        if (startRelay > 0)
        {
            return;
        }
        gameObject.SetActive(false);
	}
}
