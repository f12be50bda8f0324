/*
 * Toggles the BtnTweenPosition buttons between shown and hidden and turns this object with its
 * TweenRotation. Showing plays the rotation from→to, and hiding plays it to→from.
 */
using System;
using System.Linq;
using UnityEngine;
using Common;

public class ClickTheScaleBtns : MonoBehaviour
{
    public bool isShow;
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;
    public TweenRotation mTweenRotation;
    void Start()
    {
        mTweenRotation = GetComponent<TweenRotation>();
        // The tween's original endpoints are cached because BtnRotationBack swaps them on the
        // tween itself.
        from = mTweenRotation.from;
        to = mTweenRotation.to;
        isShow = true;
        if (isShow)
        {
            // The object starts turned 180° about Z, matching the initial shown state.
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, 180);
        }
    }

    void Update()
    {

    }

    public void OnClick()
    {
        if (isShow == false)
        {
            BtnTweenPosition[] btnTweenPositions = UnityEngine.Object.FindObjectsOfType<BtnTweenPosition>();
            foreach (BtnTweenPosition item in btnTweenPositions)
            {
                // A click while any button's TweenPosition is enabled returns early. The check
                // runs inside the loop, so buttons before the moving one have already been told to
                // Show, while isShow and the rotation stay unchanged.
                if (item.GetComponent<TweenPosition>().enabled == true)
                {
                    return;
                }
                item.Show();
            }
            BtnRotation();
            isShow = true;
        }
        else if (isShow == true)
        {
            BtnTweenPosition[] btnTweenPositions = UnityEngine.Object.FindObjectsOfType<BtnTweenPosition>();
            foreach (BtnTweenPosition item in btnTweenPositions)
            {
                if (item.GetComponent<TweenPosition>().enabled == true)
                {
                    return;
                }
                item.Back();
            }
            BtnRotationBack();
            isShow = false;
        }
    }

    void BtnRotation()
    {
        mTweenRotation.from = from;
        mTweenRotation.to = to;
        // ResetToBeginning returns the tween to its new from value, so Play runs the full turn.
        mTweenRotation.ResetToBeginning();
        mTweenRotation.Play();
    }

    void BtnRotationBack()
    {
        mTweenRotation.from = to;
        mTweenRotation.to = from;
        mTweenRotation.ResetToBeginning();
        mTweenRotation.Play();
    }
}
