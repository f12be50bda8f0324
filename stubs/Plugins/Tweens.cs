// Stand-in for NGUI's tweens: each moves its value from "from" to "to" over duration seconds of frame time while enabled.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public Style style = Style.Once;
    public float delay, duration = 1f;
    float factor, dir = 1f, waited;

    public void Play() { dir = 1f; enabled = true; }

    public void PlayReverse() { dir = -1f; enabled = true; }

    public void ResetToBeginning()
    {
        factor = dir > 0f ? 0f : 1f;
        waited = 0f;
        OnUpdate(factor);
    }

    void Update()
    {
        if (waited < delay) { waited += Time.deltaTime; return; }
        // Progress follows Time.deltaTime, so Time.timeScale scales it, while NGUI's tweens ignore
        // timeScale by default; the value also moves linearly, with no animation curve and no
        // onFinished callbacks.
        factor += duration > 0f ? dir * Time.deltaTime / duration : dir;
        if (style == Style.Loop && (factor > 1f || factor < 0f)) factor -= Mathf.Floor(factor);
        else if (style == Style.PingPong && (factor > 1f || factor < 0f)) { factor = Mathf.Clamp01(factor); dir = -dir; }
        else if (factor > 1f || factor < 0f) { factor = Mathf.Clamp01(factor); enabled = false; }
        OnUpdate(factor);
    }

    protected abstract void OnUpdate(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

// from and to are Euler angles.
public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

// The alpha also goes to the object's widget, if it has one.
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = value; UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; }
    }

    protected override void OnUpdate(float f) { value = Mathf.Lerp(from, to, f); }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    protected override void OnUpdate(float f) { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = Color.Lerp(from, to, f); }
}
