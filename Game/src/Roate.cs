/*
 * Spins this object by speed degrees per second about each enabled local axis; when several flags
 * are on, each of those axes gets the same amount.
 */
using UnityEngine;

public class Roate : MonoBehaviour 
{
    public float speed;
    public bool UseX;
    public bool UseY;
    public bool UseZ;

    private float fRoateX;
    private float fRoateY;
    private float fRoateZ;

    private void Update()
    {
        float fDeltaRoate = Time.deltaTime * speed;

        fRoateX = UseX ? fDeltaRoate : 0;
        fRoateY = UseY ? fDeltaRoate : 0;
        fRoateZ = UseZ ? fDeltaRoate : 0;

        this.gameObject.transform.Rotate(fRoateX, fRoateY, fRoateZ);
    }
}
