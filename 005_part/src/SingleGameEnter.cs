using Robot;
using UnityEngine;
using Common;
using Com.ErnestGames.TinyLine;

public class SingleGameEnter : MonoBehaviour
{
    void OnClick()
    {
        // Loads the "Game" scene without going through the server.
        Application.LoadLevel("Game");
    }
}
