using UnityEngine;

/// <summary>
/// Turns this object to face the target every frame while the target is set.
/// </summary>
public class LookAt : MonoBehaviour
{
	public Transform target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(target==null)
            return;
        transform.LookAt(target);
	}
}
