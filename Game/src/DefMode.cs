/*
 * Battle state named DefMode whose per-frame update does nothing, so no battle logic advances
 * while it is current.
 */
using Common;
using UnityEngine;

public class DefMode : ClientState {

    public DefMode()
    {
        Name = "DefMode";
    }

    public override Common.State CreateInstance()
    {
        return new DefMode();
    }

    public override void OnUpdate(float elapsedTime)
    {
    }
}
