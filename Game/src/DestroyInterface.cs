/*
 * Close button: destroys the UI_Back object if one exists, then destroys this object's parent.
 */
using UnityEngine;
using Robot;

public class DestroyInterface : MonoBehaviour
{
    public void OnClick()
    {
        GameObject backImage = GameObject.Find("UI_Back");
        if (backImage != null)
            GameObject.Destroy(backImage);

        GameObject.Destroy(transform.parent.gameObject);
    }
}
