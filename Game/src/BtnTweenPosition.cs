/*
 * Slides a panel between two positions and fades its children. Awake captures the tween's
 * configured endpoints. Show plays from the start point to the end point while fading child tweens
 * in, and Back plays the reverse while fading them out.
 */
using UnityEngine;

public class BtnTweenPosition : MonoBehaviour
{

    public TweenPosition mTweenPosition;

    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;

    void Awake()
    {
        // The endpoints are saved here because Back swaps the tween's from and to; Show restores
        // them from these copies.
        mTweenPosition = this.GetComponent<TweenPosition>();
        from = mTweenPosition.from;
        to = mTweenPosition.to;
    }

    public void Show()
    {
        mTweenPosition.from = from;
        mTweenPosition.to = to;

        mTweenPosition.ResetToBeginning();
        mTweenPosition.Play();


        for (int i = 0; i < this.transform.childCount; i++)
        {
            // Covers each child and its descendants but not this object's own TweenAlpha, and
            // every match is forced to a 0.28-second fade.
            TweenAlpha[] mTweenAlphas = this.transform.GetChild(i).GetComponentsInChildren<TweenAlpha>();
            foreach(TweenAlpha obj in mTweenAlphas)
            {
                obj.from = 0;
                obj.to = 1;
                obj.duration = 0.28f;
                obj.ResetToBeginning();
                obj.Play();
            }

        }
    }

    public void Back()
    {
        mTweenPosition.from = to;
        mTweenPosition.to = from;

        mTweenPosition.ResetToBeginning();
        mTweenPosition.Play();
        for (int i = 0; i < this.transform.childCount; i++)
        {
            TweenAlpha[] mTweenAlphas = this.transform.GetChild(i).GetComponentsInChildren<TweenAlpha>();
            foreach (TweenAlpha obj in mTweenAlphas)
            {
                obj.from = 1;
                obj.to = 0;
                obj.duration = 0.28f;
                obj.ResetToBeginning();
                obj.Play();
            }
        }
    }

}
