/*
 * Every 10 seconds of frame time, asks Unity to unload assets that are no longer referenced, then
 * restarts the countdown.
 */
using UnityEngine;

public class UnLoadMemory : MonoBehaviour
{
    private float UnLoadTime = 10f;
    void Update()
    {
        UnLoadTime -= Time.deltaTime;
        if (UnLoadTime <= 0)
        {
            Resources.UnloadUnusedAssets();

            UnLoadTime = 10;
        }
    }
}
