/*
 * Button handler that loads the scene named "Game" when clicked.
 */
using Robot;
using UnityEngine;
using Common;

public class SingleGameEnter : MonoBehaviour
{
    void OnClick()
    {
        Application.LoadLevel("Game");
    }
}
