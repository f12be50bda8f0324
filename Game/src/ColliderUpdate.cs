/*
 * Makes this object's collider a trigger while the Player-tagged object is below it, and solid
 * once the player is level with or above it.
 */
using UnityEngine;

//更新场景物体碰撞体是否trigger
public class ColliderUpdate : MonoBehaviour {
    GameObject curPlayer;

   void Start()
    {
        curPlayer = GameObject.FindWithTag("Player");
	}	
	
	// Update is called once per frame
	void Update () 
    {
        if(curPlayer.transform.position.y < this.transform.position.y)
        {
            this.gameObject.collider.isTrigger = true;
        }
        else
        {
            this.gameObject.collider.isTrigger = false;
        }
	}
}
