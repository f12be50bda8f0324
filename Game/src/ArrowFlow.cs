/*
 * Swaps the arrow mesh's material, so callers can pass the Red or Green field here.
 */
using UnityEngine;

public class ArrowFlow : MonoBehaviour
{
    [HideInInspector]
    public Vector3 ArrowPostion;
    public Material Red;
    public Material Green;

    public void SetArrowColor(Material ColorValue)
    {
        this.GetComponent<MeshRenderer>().material = ColorValue;
    }
}
