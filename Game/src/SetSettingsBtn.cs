/*
 * Each click flips IsState and sets HighLight active to match it; nothing syncs HighLight with
 * IsState before the first click.
 */
using UnityEngine;

public class SetSettingsBtn : MonoBehaviour 
{
    private void OnClick()
    {
        if (IsState)
        {
            HighLight.SetActive(false);
            IsState = false;
        }
        else
        {
            HighLight.SetActive(true);
            IsState = true;
        }
    }

    public bool IsState = false;
    public GameObject HighLight;
}
