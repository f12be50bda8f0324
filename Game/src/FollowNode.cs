using UnityEngine;

/// <summary>
/// Copies only the world position each frame. Rotation and scale are left alone.
/// </summary>
public class FollowNode : MonoBehaviour {

    public Transform follow;
	// Update is called once per frame
	void Update () {
	    if(follow==null){return;}
        transform.position = follow.position;
	}
}
