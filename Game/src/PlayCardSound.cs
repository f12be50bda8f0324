/*
 * Plays this object's AudioSource only when GameGlobal.IsSoundEffect is set and the component
 * exists; the four GameObject fields are not used here.
 */
using UnityEngine;

public class PlayCardSound : MonoBehaviour 
{
    public void PlaySound()
    {
        if(GameGlobal.IsSoundEffect)
        {
            if(transform.GetComponent<AudioSource>())
            {
                transform.GetComponent<AudioSource>().Play();
            }
        }
    }

    public GameObject Img;
    public GameObject Piece_Item;
    public GameObject Piece_Machine;
    public GameObject WaiKuang;
}
