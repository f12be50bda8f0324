/*
 * A click disables this object's BoxCollider and re-enables the colliders of every other active
 * ClickOneTime, so only the last one clicked is unclickable.
 */
using System;
using UnityEngine;
using Common;
using Robot;

public class ClickOneTime : MonoBehaviour
{
	void OnClick()
    {
		ClickOneTime[] oneTimeScript = UnityEngine.Object.FindObjectsOfType<ClickOneTime>();
		foreach(ClickOneTime oneTime in oneTimeScript)
		{
			if(oneTime.transform == transform)
			{
				transform.GetComponent<BoxCollider>().enabled = false;
			}
			else
			{
				oneTime.transform.GetComponent<BoxCollider>().enabled = true;
			}
		}
	}
}
