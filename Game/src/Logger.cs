/*
 * Forwards messages from the common logging listener to Unity's console.
 */
using UnityEngine;

public class Logger :Common.LoggerListener {
	
	public override void Print(string msg)
	{
		Debug.Log(msg);
	}
}
