/*
 * Turns the object each frame so its forward axis points away from the main camera.
 */
using UnityEngine;

public class FontPosition : MonoBehaviour {
		
	void Update(){
		transform.forward = transform.position - Camera.main.transform.position;
	}
}
