/*
 * Replays this object's alpha tween from its beginning whenever the object is enabled.
 */
using UnityEngine;

/// <summary>
/// tween alpha reset
/// </summary>
public class TweenAlphaReset : MonoBehaviour 
{

	void OnEnable ()
    {
        TweenAlpha comp = gameObject.GetComponent<TweenAlpha>();
        // Objects without a TweenAlpha are left alone.
        if (comp == null) return;

	    comp.ResetToBeginning();
        comp.Play();
    }
	
}
