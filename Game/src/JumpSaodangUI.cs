/*
 * Empty component: its Start and Update do nothing, so attaching it adds no behavior.
 */
using UnityEngine;

public class JumpSaodangUI : MonoBehaviour {
    
	void Start () {
	
	}
	
	void Update () {
	
	}
}
