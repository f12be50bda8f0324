/*
 * Clears this label's text ShowTime seconds after IsShow is set, then rearms a one-second
 * countdown and stops.
 */
using UnityEngine;

public class BoShuTip : MonoBehaviour {
    public bool IsShow = false;
    public float ShowTime = 1f;
	void Update()
    {
        if (!IsShow)
            return;
        ShowTime -= Time.deltaTime;
        if(ShowTime <= 0f)
        {
            ShowTime = 1f;
            IsShow = false;
            gameObject.GetComponent<UILabel>().text = string.Empty;
        }
    }
}
