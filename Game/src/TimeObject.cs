/*
 * Destroys its game object once CountDown seconds of frame time have passed.
 */
using UnityEngine;

public class TimeObject : MonoBehaviour {
	public float CountDown = 10.0f;
	
	void Update () {
		CountDown -= Time.deltaTime;
		if(CountDown <= 0) {
			Destroy (gameObject);
		}
	}
}
