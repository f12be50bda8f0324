/*
 * Moves this object along its world z axis in response to horizontal drags. The drag handler
 * accumulates a clamped target in curRotY, and Update eases yaw toward that target each frame and
 * writes it into the z position. The handler is subscribed only while the component is enabled, so
 * drags are ignored when it is disabled.
 */
using UnityEngine;

public class MainCityChangeCameraPos : MonoBehaviour 
{
    private double curRotY;
    private float yaw;

    private float smoothOrbitSpeed = 10;
    public float yawSensitivity = 30;

    public GameObject  Camera_3D;

    private void OnEnable()
    {
        FingerGestures.OnDragMove += FingerGestures_OnDragMove;
    }

    private void OnDisable()
    {
        FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
    }

    private void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
    {
        float Camera_Z = this.transform.position.z;
        float VerSpeed = 0.05f;
        // Time.time counts from startup, so drags in the first quarter second of play are ignored.
        if (Time.time < 0.25)
        {
            return;
        }

        // A 10-pixel drag adds 10 * 30 * 0.02 = 6 to the target, which is then held within -85.4
        // to 134.63.
        curRotY += delta.x * yawSensitivity * 0.02f;

        if (curRotY < -85.4)
        {
            curRotY = -85.4;
        }
        else if (curRotY > 134.63)
        {
            curRotY = 134.63;
        }
    }

    private void Update()
    {
        float Camera_Z = this.transform.position.z;

        // At 60 fps this covers about 0.16 of the remaining gap per frame.
        yaw = Mathf.Lerp(yaw, (float)curRotY, Time.deltaTime * smoothOrbitSpeed);

        if (yaw < -85.4 || yaw > 134.63)
        {
            return;
        }

        Vector3 v = new Vector3(this.transform.position.x, this.transform.position.y, yaw);

        this.transform.position = v;
    }
}
