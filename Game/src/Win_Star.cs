using UnityEngine;

/// <summary>
/// The win screen's stars; UiCtrl.ShowWinStar turns them on by the number of units left alive.
/// </summary>
public class Win_Star : MonoBehaviour
{
	public GameObject WinStar_3;
	public GameObject WinStar_4;
	public GameObject WinStar_5;
}
