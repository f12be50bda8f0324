/*
 * Plays this object's TweenScale from `from` to `to` each time the object is enabled. OnClick
 * plays it back from `to` to `from`, and Update destroys the object once that tween's component
 * reports disabled.
 */
using UnityEngine;

public class TweenShowUI : MonoBehaviour {
    bool isChange = false;

    public Vector3 from = new Vector3(0.1f, 0.1f, 0.1f);
    public Vector3 to = new Vector3(1, 1, 1);

    void OnEnable() {
        transform.GetComponent<TweenScale>().from = from;
        transform.GetComponent<TweenScale>().to = to;
        transform.GetComponent<TweenScale>().ResetToBeginning();
        transform.GetComponent<TweenScale>().Play();
    }

    void Update() {
        // isChange is set only by OnClick, so the disabled check below can remove the object only
        // after the reverse tween has started.
        if (!isChange) return;

        if (!transform.GetComponent<TweenScale>().enabled) {
            isChange = false;
            Destroy(gameObject);
        }
    }

    public void OnClick() {
        if (isChange) return;

        transform.GetComponent<TweenScale>().from = to;
        transform.GetComponent<TweenScale>().to = from;
        transform.GetComponent<TweenScale>().ResetToBeginning();
        transform.GetComponent<TweenScale>().Play();
        isChange = true;
    }
}
