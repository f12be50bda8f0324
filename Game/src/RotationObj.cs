/*
 * Rotates this object about the world vertical axis in response to horizontal drags. The drag
 * handler moves IdealYaw, and LateUpdate calls Apply to set the rotation to -yaw, eased when
 * IsPhysical is true and immediate otherwise. When IsInCard is set, drag begin and drag move
 * events also update GameGlobal's MovePointCount, IsCouldCount and Xdelta. With isInCamera set,
 * any frame in which GameGlobal.StarLevelCamera has not moved re-reads the angles from the
 * transform instead of applying them.
 */
using UnityEngine;

public class RotationObj : MonoBehaviour
{
    private float yaw;
    private float idealYaw;
    private float yawSensitivity = 30;
    private float smoothOrbitSpeed = 4;
    private Vector3 angles = Vector3.zero;
    private float lastPanTime = 0.0f;
    
    public float Yaw { get { return yaw; } }

    public float IdealYaw { get { return idealYaw; } set { idealYaw = value; } }

    public bool IsPhysical = true;
    public bool IsInCard = false;

    public bool isStop = false;
    public bool isFan = false;
    public bool isInCamera = false;
    Vector3 StartPosition = Vector3.zero;

	// Use this for initialization
	void Start () 
    {
        ResetAngle();

        if (rigidbody)
        {
            rigidbody.freezeRotation = true;
        }

        Apply();
	}

    /// <summary>
    /// Seeds both yaw and IdealYaw from the current rotation, negated to match the -yaw that Apply
    /// writes, so the object does not jump when input resumes.
    /// </summary>
    private void ResetAngle()
    {
        // before we start, fig out what the current rotation of this orbit is
        angles = transform.eulerAngles;
        yaw = IdealYaw = -angles.y;
    }

    private void OnEnable()
    {
        FingerGestures.OnDragBegin += FingerGestures_OnDragBegain;
        FingerGestures.OnDragMove += FingerGestures_OnDragMove;
    }

    private void OnDisable()
    {
        FingerGestures.OnDragBegin -= FingerGestures_OnDragBegain;
        FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
    }

    private void FingerGestures_OnDragBegain(Vector2 fingerPos, Vector2 delta)
    {
        // Each new drag re-arms counting, so the next qualifying move may update MovePointCount
        // once.
        if (IsInCard)
        {
            GameGlobal.IsCouldCount = true;
        }
    }

    private void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
    {
        if (Time.time - lastPanTime < 0.25)
        {
            return;
        }

        // isFan reverses the direction in which a drag turns the object.
        if (isFan)
        {
            IdealYaw -= delta.x * yawSensitivity * 0.02f;
        }
        else
        {
            IdealYaw += delta.x * yawSensitivity * 0.02f;
        }

        if (IsInCard)
        {
            // Moves under one pixel horizontally skip the counting, although IdealYaw has already
            // changed.
            if(Mathf.Abs(delta.x)<1)
                return;
            // 一次移动缓动过程结束后重新计数，不加判断的话第二次移动缓动会立刻累计
            if (GameGlobal.IsCouldCount)
            {
                //在向有拉动的过程中，对拉动距离做限制，如果两次移动过大则再次累计缓动次数
                if (Mathf.Abs(delta.x) > 3 && GameGlobal.MovePointCount <= 4)
                {
                    // The count rises only for moves over 3 pixels and only while it is at most 4,
                    // so it tops out at 5.
                    GameGlobal.MovePointCount++;
                }
                //在折返时设置为1
                if (Mathf.Sign(GameGlobal.Xdelta * (-delta.x)) < 0)
                {
                    // Xdelta holds the previous negated delta, so a negative product means the
                    // direction reversed: a previous 4 and a current -2 give sign -1 and reset the
                    // count. A zero product counts as positive in Mathf.Sign and does not reset
                    // it.
                    GameGlobal.MovePointCount = 1;
                }
                // Only the first qualifying move after a drag begins is counted.
                GameGlobal.IsCouldCount = false;
            }
            GameGlobal.Xdelta = -delta.x;
        }
    }

    private void Apply()
    {
        if (IsPhysical)
        {
            // smooth out the camera movement using the Yaw
            yaw = Mathf.Lerp(yaw, IdealYaw, Time.deltaTime * smoothOrbitSpeed);
        }
        else
        {
            yaw = IdealYaw;
        }

        transform.rotation = Quaternion.Euler(0, -yaw, 0); 
    }

    void LateUpdate()
    {
        // While the star level camera is still, the angles are re-read from the transform, which
        // also discards any drag input gathered since the last reset.
        if (isInCamera && IsShouldStop())
        {
            ResetAngle();
            return;
        }
        Apply();
    }

    private bool IsShouldStop()
    {
        isStop = false;
        if (GameGlobal.StarLevelCamera != null)
        {
            // The position is compared with the one recorded on the previous call. StartPosition
            // starts at zero, so the first check stops only if the camera sits at the origin.
            if (Vector3.SqrMagnitude(GameGlobal.StarLevelCamera.transform.position - StartPosition) <= 0.0000001f)
            {
                isStop = true;
            }
            StartPosition = GameGlobal.StarLevelCamera.transform.position;
        }
        return isStop;
    }
}
