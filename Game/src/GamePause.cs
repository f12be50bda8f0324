/*
 * State named GamePause whose per-frame update is empty, so while it is current no battle logic
 * advances.
 */
using Common;
using UnityEngine;

public class GamePause : ClientState
{
    public GamePause()
    {
        Name = "GamePause";
    }

    public override Common.State CreateInstance()
    {
        return new GamePause();
    }

    public override void OnUpdate(float elapsedTime)
    {
    }
}
