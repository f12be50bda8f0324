using UnityEngine;

public class BindPlayer : MonoBehaviour {
    // Use this for initialization
    void Start () {
        // Reparents to the scene object named EffectBodyPos at start; fails if that object is
        // absent.
        this.gameObject.transform.parent = GameObject.Find("EffectBodyPos").transform;
	}
}
