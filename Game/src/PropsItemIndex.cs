/*
 * Tags a UI object with a machine index and a command index, both -1 until set.
 */
using UnityEngine;

public class PropsItemIndex : MonoBehaviour 
{
    public int MachineIndex = -1;
    public int CommandIndex = -1;
}
