using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A teaching step's guide arrow: the arrow takes the position set for the player's camp
/// (CampPosList[camp - 1]); an unknown camp leaves it where it is.
/// </summary>
public class UpdatePosition : MonoBehaviour
{
	public GameObject Arrow;
	public List<Vector3> CampPosList = new List<Vector3>();

	public void UpdateArrowPos(int camp)
	{
		if (Arrow != null && camp >= 1 && camp <= CampPosList.Count)
			Arrow.transform.localPosition = CampPosList[camp - 1];
	}
}
