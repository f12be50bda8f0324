// Stand-in for NGUI: widgets that keep their values, panels, scroll views, grids and tables that place their children, and UICamera's click delivery.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { Center, BottomLeft }
    public Color color = Color.white;
    public int depth, width = 100, height = 100;
    public Pivot pivot = Pivot.Center;
    public float alpha { get { return color.a; } set { color.a = value; } }
    public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UILabel : UIWidget
{
    public string text = "";
    public int spacingX;
}

public class UIBasicSprite : UIWidget
{
    public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
    public string spriteName;
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
    // Sizes the widget to its texture's pixels; the engine stand-in's textures have no pixel size, so the size stays.
    public void MakePixelPerfect() { }
}

public class UIDrawCall
{
    public enum Clipping { None, SoftClip }
}

public class UIPanel : MonoBehaviour
{
    public UIDrawCall.Clipping clipping;
    public Vector2 clipOffset;
    // Centre (x, y) and size (z, w) of the clipped region.
    public Vector4 baseClipRegion;
    public Vector4 clipRange { get { return baseClipRegion; } set { baseClipRegion = value; } }
    public void SetRect(float x, float y, float w, float h) { baseClipRegion = new Vector4(x, y, w, h); }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }
    public Movement movement;
    Vector3 startPos;
    Vector2 startOffset;

    void Awake()
    {
        startPos = transform.localPosition;
        UIPanel p = GetComponent<UIPanel>();
        if (p != null) startOffset = p.clipOffset;
    }

    // Back to the start of the content: the panel moves and its clip offset follows.
    public void ResetPosition()
    {
        transform.localPosition = startPos;
        UIPanel p = GetComponent<UIPanel>();
        if (p != null) p.clipOffset = startOffset;
    }

    // A press stops the spring-back.
    public void Press(bool pressed)
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (pressed && sp != null) sp.enabled = false;
    }
}

// Pulls a scroll view's panel to target, moving the clip offset the opposite way.
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, Mathf.Min(1f, strength * Time.deltaTime));
        if ((after - target).sqrMagnitude < 0.01f) { after = target; enabled = false; }
        transform.localPosition = after;
        UIPanel p = GetComponent<UIPanel>();
        if (p != null) p.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class UIDraggableCamera : MonoBehaviour { }

public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
}

public class UIProgressBar : MonoBehaviour
{
    float mValue;
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UIProgressBar
{
    public float barSize = 1f;
}

public class UIToggle : MonoBehaviour
{
    public bool value;
    public bool isChecked { get { return value; } set { this.value = value; } }

    // A tap flips the toggle.
    void OnClick() { if (enabled) value = !value; }
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
    string mValue = "";
    // As in NGUI, the input's label shows its value.
    public string value { get { return mValue; } set { mValue = value; if (label != null) label.text = value; } }
}

// Wired in scenes: a tap calls functionName on target.
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    void OnClick() { target.SendMessage(functionName, SendMessageOptions.DontRequireReceiver); }
}

public class UIButton : MonoBehaviour
{
    bool mEnabled = true;
    // Switched off, the button's collider goes off too, so taps no longer reach it.
    public bool isEnabled { get { return mEnabled; } set { mEnabled = value; Collider c = GetComponent<Collider>(); if (c != null) c.enabled = value; } }
    // The object whose look changes on hover and press; itself unless set.
    public GameObject tweenTarget;

    void Awake() { if (tweenTarget == null) tweenTarget = gameObject; }
}

// Places the active children in cells, row by row (Horizontal) or column by column (Vertical), maxPerLine to a line (0: one line).
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement;
    public int maxPerLine;
    public float cellWidth = 200f, cellHeight = 200f;
    bool mReposition;
    // Setting it turns the grid on again; it repositions on its next update and turns itself off.
    public bool repositionNow { get { return mReposition; } set { if (value) { mReposition = true; enabled = true; } } }

    void Start() { Reposition(); }

    void Update() { if (mReposition) { mReposition = false; Reposition(); } enabled = false; }

    void Reposition()
    {
        int a = 0, b = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf) continue;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * a, cellHeight * -b, t.localPosition.z)
                : new Vector3(cellWidth * b, cellHeight * -a, t.localPosition.z);
            if (++a >= maxPerLine && maxPerLine > 0) { a = 0; b++; }
        }
    }
}

// Lays the active children out in rows of columns (0: one row), each as large as its biggest widget plus padding.
public class UITable : MonoBehaviour
{
    public int columns;
    public Vector2 padding;
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

    void Reposition()
    {
        float x = 0f, y = 0f, rowHeight = 0f;
        int col = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf) continue;
            float w = 0f, h = 0f;
            foreach (UIWidget wd in t.GetComponentsInChildren<UIWidget>()) { w = Mathf.Max(w, wd.width); h = Mathf.Max(h, wd.height); }
            t.localPosition = new Vector3(x + padding.x, -y - padding.y, t.localPosition.z);
            x += w + padding.x * 2f;
            rowHeight = Mathf.Max(rowHeight, h + padding.y * 2f);
            if (columns > 0 && ++col >= columns) { col = 0; x = 0f; y += rowHeight; rowHeight = 0f; }
        }
    }
}

public class UIAnchor : MonoBehaviour
{
    public enum Side { Center }
    public Side side = Side.Center;
}

public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
    public Camera gameCamera;
}

public class UICamera : MonoBehaviour
{
    // Delivers an event to an active object by SendMessage, as NGUI does; a tap (OnClick) misses an object whose button or collider is off.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        UIButton b = go.GetComponent<UIButton>();
        Collider c = go.GetComponent<Collider>();
        if (funcName == "OnClick" && ((b != null && !b.isEnabled) || (c != null && !c.enabled))) return;
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}

public static class NGUITools
{
    // Instantiates prefab under parent, at the parent's origin.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }
}
