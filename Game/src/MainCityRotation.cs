/*
 * Turns the Target object about its vertical axis in response to horizontal drags. The drag
 * handler adds to IdealYaw and clamps it to -45..45. LateUpdate calls Apply each frame, which
 * eases yaw toward IdealYaw and writes it as Target's y rotation; this component's own transform
 * is not rotated. Vertical drags also accumulate into IdealVer, which Apply does not use.
 */
using UnityEngine;

public class MainCityRotation : MonoBehaviour
{
    private float yaw;
    private float idealYaw;
    private float yawSensitivity = 30;
    private float smoothOrbitSpeed = 0.7f;
    private Vector3 angles = Vector3.zero;
    private float lastPanTime = 0.0f;

    public float Yaw { get { return yaw; } }

    public float IdealYaw { get { return idealYaw; } set { idealYaw = value; } }


    public GameObject Camera_3D;
    public GameObject Target;
    private float Ver;
    private float idealVer;

    public float IdealVer { get { return idealVer; } set { idealVer = value; } }

	// Use this for initialization
	void Start()
    {
        ResetAngle();

        // Freezing rotation keeps physics from turning an attached rigidbody.
        if (rigidbody)
        {
            rigidbody.freezeRotation = true;
        }

        Apply();
	}

    public void ResetAngle()
    {
    }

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
        // Drags arriving within 0.25 seconds of lastPanTime are ignored.
        if (Time.time - lastPanTime < 0.25)
        {
            return;
        }

         // For example, a 5-pixel drag to the right adds 5 * 30 * 0.02 = 3 degrees.
         IdealYaw += delta.x * yawSensitivity * 0.02f;
         IdealVer += delta.y * yawSensitivity * 0.02f;

         // Both camps clamp to the same range of -45 to 45 degrees.
         if (Robot.Hero.playerData.Camp == 2)
         {
             if (IdealYaw < -45)
             {
                 IdealYaw = -45;
             }
             else if (IdealYaw > 45)
             {
                 IdealYaw = 45;
             }
         }
         else
         {
             if (IdealYaw < -45)
             {
                 IdealYaw = -45;
             }
             else if (IdealYaw > 45)
             {
                 IdealYaw = 45;
             }
         }
    }

    private void Apply()
    {
        // With smoothOrbitSpeed at 0.7, the ease is slow: about 1.2% of the gap per frame at 60
        // fps.
        yaw = Mathf.Lerp(yaw, IdealYaw, Time.deltaTime * smoothOrbitSpeed);

        // An out-of-range value leaves Target's rotation unchanged for this frame.
        if (yaw < -45f || yaw > 45)
        {
            return;
        }

        if (Target == null)
        {
            return;
        }

        Target.transform.rotation = Quaternion.Euler(0,yaw, 0);
    }

    void LateUpdate()
    {
        Apply();
    }
}
