// Stand-ins for HUD Text (HUDText, HUDRoot), FingerGestures (drag events), Camera Path Animator (CameraPathAnimator) and the camera-shake script (WHCameraShake).
using UnityEngine;

// Marks the root the floating texts are added under.
public class HUDRoot : MonoBehaviour
{
    public static GameObject go;
    void Awake() { go = gameObject; }
}

// Floating text: each Add shows a label under this object that goes after its stay time and a one-second fade.
public class HUDText : MonoBehaviour
{
    public void Add(object text, Color c, float stayDuration)
    {
        GameObject entry = new GameObject("HUDText entry");
        entry.transform.parent = transform;
        UILabel l = entry.AddComponent<UILabel>();
        l.text = text.ToString();
        l.color = c;
        Destroy(entry, stayDuration + 1f);
    }
}

#pragma warning disable CS0067 // raised by touch input, which this machine has none of
public static class FingerGestures
{
    public delegate void DragHandler(Vector2 fingerPos, Vector2 delta);
    public static event DragHandler OnDragBegin, OnDragMove;
}

public class CameraPathAnimator : MonoBehaviour
{
    public bool isPlaying = true;
    public void Pause() { isPlaying = false; }
}

// Shakes its object's local position for shakeTime seconds, then puts it back.
public class WHCameraShake : MonoBehaviour
{
    public float shakeTime = 0.5f, amount = 0.1f;
    float left;
    Vector3 origin;

    public void doShake()
    {
        if (left <= 0f) origin = transform.localPosition;
        left = shakeTime;
    }

    void Update()
    {
        if (left <= 0f) return;
        left -= Time.deltaTime;
        transform.localPosition = left > 0f ? origin + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0f) : origin;
    }
}
