/*
 * Clicking this object moves the main-city camera path along its local z axis to one of four
 * preset stops chosen by PosIndex, keeping x and y. MainCityChangeCameraPos on the path is
 * disabled before the move.
 */
using UnityEngine;
using Robot;

public class CameraMove : MonoBehaviour {

    public int PosIndex;

	private void OnClick()
	{
        GameObject Path = Common.Helper.FindChild(GameObject.Find("CameraRoot"), "CameraPath");
        Path.GetComponent<MainCityChangeCameraPos>().enabled = false;
        Vector3 newPos = Path.transform.localPosition;
	    // PosIndex 1 to 4 picks a stop. Any other value leaves newPos at the current position, so
	    // the path stays where it is.
	    switch ( PosIndex )
	    {
	        case 1:
                newPos = new Vector3(Path.transform.localPosition.x, Path.transform.localPosition.y, 43.1f);
	            break;
            case 2:
                newPos = new Vector3(Path.transform.localPosition.x, Path.transform.localPosition.y, -2.46f);
	            break;
            case 3:
                newPos = new Vector3(Path.transform.localPosition.x, Path.transform.localPosition.y, -91.5f);
	            break;
            case 4:
                newPos = new Vector3(Path.transform.localPosition.x, Path.transform.localPosition.y, -176.9f);
	            break;
	    }

        Path.transform.localPosition = newPos;

	}
}
