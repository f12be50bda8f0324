using UnityEngine;

/// <summary>
/// Removes the GM tool object as soon as the scene starts.
/// </summary>
public class GMTool : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		Destroy(GameObject.Find("GMTool"));
	}
}
