/*
 * Picks a random loading background on enable, and while the object's TweenAlpha is running it
 * copies the tween's alpha onto the running sprite so both fade together.
 */
using UnityEngine;
using Robot;

public class UI_Loading : MonoBehaviour 
{
	public GameObject LoadingBgItem;
    public GameObject LoadingLabel;
	
	//动画人
    public GameObject RunPlayer;
    private SpriteRenderer RunSpriteRenderer;
    private TweenAlpha LoadingTweenAlpha;
	
	private void OnEnable()
    {
        LoadingTweenAlpha = GetComponent<TweenAlpha>();
        RunSpriteRenderer = RunPlayer.GetComponent<SpriteRenderer>();

        // Next(2, 5) returns 2, 3 or 4, so the clamp to 1..5 leaves the value unchanged.
        int RandomIndex = Common.GlobalDefine.rand.Next(2, 5);
        RandomIndex = Mathf.Clamp(RandomIndex, 1, 5);

        GameGlobal.SetItemIcon(LoadingBgItem, "Loading_" + RandomIndex);
		
    }

    private void FixedUpdate()
    {
        if (!LoadingTweenAlpha.enabled)
        {
            return;
        }
        if (RunSpriteRenderer == null)
            return;
        Color curColor = new Color(1.0f, 1.0f, 1.0f, LoadingTweenAlpha.value);
        RunSpriteRenderer.color = curColor;
    }

}
