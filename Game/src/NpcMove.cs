/*
 * Patrols an NPC along world z between two end markers, turning it around within one unit of
 * either one and setting its Rigidbody velocity every frame from its facing.
 */
using UnityEngine;

public class NpcMove : MonoBehaviour {

    public GameObject Npc;
    public GameObject LeftEndPos;
    public GameObject RightEndPos;
    public float MoveSpeed = 1.0f;
	
	// Update is called once per frame
	void Update () {
	    if(Npc == null || LeftEndPos == null || RightEndPos == null)
        {
            return;
        }

        float LeftDist = Vector3.Distance(Npc.transform.position, LeftEndPos.transform.position);
        float RightDist = Vector3.Distance(Npc.transform.position, RightEndPos.transform.position);
        // This is the quaternion's y component, not an angle: 0 for yaw 0 and 1 for yaw 180. It is
        // read before the turn below, so a reversal takes effect next frame.
        float npcDir = Npc.transform.rotation.y;
        if (LeftDist < 1)
        {
            Npc.transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        else if (RightDist < 1)
        {
            Npc.transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        if (npcDir == 0)
        {
            Npc.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1) * 300 * Time.fixedDeltaTime;
        }
        else
        {
            Npc.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -1) * 300 * Time.fixedDeltaTime;
        }
    }
}
