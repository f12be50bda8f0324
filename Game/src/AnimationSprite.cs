/*
 * Plays a frame animation on the attached UISprite by setting its sprite name to the name field
 * plus a frame index, stepping one frame each time a Timer-second countdown runs out. Start caches
 * the sprite and the index, Update advances and wraps them, and Reset restarts both and fetches
 * the sprite itself, so it works even before Start has run.
 */
using UnityEngine;

public class AnimationSprite : MonoBehaviour {
    public int Count;                       // 精灵图片的总个数
    public int StartIndex;                  // 开始播放起始的图片下标
    public bool HaveEvent;                  // 是否有特殊事件，播放多少次后，发送给父亲一个完成消息
    public int EventNeedNum;                // 多少次事件后，发出消息给父亲

    public float Timer = 0.2f;              // 每个图片显示的时间
    private float TimeCount = 0.2f;         // 倒计时
    private int EventNum = 0;               // 事件播放的次数
    private UISprite curImg;                // 当前显示在屏幕上的图片对象
    private int ImgIndex;                   // 当前播放第几张图片

    public string name = string.Empty;

	// Use this for initialization
	void Start () {
        curImg = this.GetComponent<UISprite>();
        ImgIndex = StartIndex;
	}
	                 
	// 动画播放
	void Update () 
    {
        // Nothing plays until a sprite, a frame count and a name prefix all exist.
        if (curImg == null || Count == 0 || string.IsNullOrEmpty(name))
        {
            return;
        }
        TimeCount -= Time.deltaTime;
        if (TimeCount <= 0)
        {
            ImgIndex ++;
            // 播放到最后一个图片
            if (ImgIndex >= Count)
            {
                ImgIndex = StartIndex;

                // 这里存在特殊特效：动画播放完后，隐藏
                if (HaveEvent)  
                {
                    EventNum ++;
                    if (EventNum >= EventNeedNum)  // 当播放到例如3次后，则隐藏播放
                    {
                        EventNum = 0;
                        // SendMessage reaches components on this same object, and it runs before
                        // the object is deactivated.
                        gameObject.SendMessage("Finish", SendMessageOptions.DontRequireReceiver);  // 通知下父亲，我的动画结束了，可以做进一步的处理        
                        gameObject.SetActive(false);
                    }
                }
            }
            SetImg();
            TimeCount = Timer;      // 重新计时
        }
	}

    public void Reset()
    {
        TimeCount = Timer;
        ImgIndex = StartIndex;
        if (curImg == null)
        {
            curImg = this.GetComponent<UISprite>();
        }
        SetImg();
    }

    // 设置显示图片
    void SetImg()
    {
        string ImgName = name + ImgIndex.ToString();
        curImg.spriteName = ImgName;  
    }
}
