/*
 * Plays the object's TweenPosition once. When the tween has turned itself off, it resets
 * GameGlobal.curGiveItemIndex to 0 and destroys the object.
 */
using UnityEngine;

public class TweenShowPositionChange : MonoBehaviour {

    public enum CurrTweenPositionType
    {
        allMove,
        leftMove,
        rightMove,
    }

    private TweenPosition curTweenPosition;
    private bool isMove = false;

    public CurrTweenPositionType myTweenType = CurrTweenPositionType.allMove;

    void Update()
    {
        // Update does nothing until MovePosition has run, so curTweenPosition is never read while
        // unset.
        if (!isMove)
            return;

        // Relies on the tween turning itself off when it ends.
        if (!curTweenPosition.enabled)
        {
			if(GameGlobal.curGiveItemIndex != 0){
             	GameGlobal.curGiveItemIndex = 0;
			}
			Object.Destroy(gameObject);
        }
    }

    public void MovePosition(float delay = 0)
    {
        curTweenPosition = transform.GetComponent<TweenPosition>();
        curTweenPosition.delay = delay;
        // The duration is fixed at 0.6 s, and the delay argument (0 by default) comes before it.
        curTweenPosition.duration = 0.6f;

        // Resetting before Play makes the tween start from its beginning even if it has already
        // run.
        curTweenPosition.ResetToBeginning();
        curTweenPosition.Play();
        isMove = true;
    }
}
