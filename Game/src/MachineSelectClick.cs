/*
 * Receives clicks through OnClick but performs no action.
 */
using UnityEngine;
using Robot;
public class MachineSelectClick : MonoBehaviour {

	public void OnClick()
	{
	}

}
