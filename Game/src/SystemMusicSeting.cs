/*
 * A toggle for background music (MusicType 0) or sound effects (MusicType 1). OnEnable copies the
 * matching GameGlobal flag into the two root objects, the UIToggle and IsState. OnClick flips the
 * flag and the roots, and for music it also pauses or plays the object named BGM.
 */
using UnityEngine;

public class SystemMusicSeting : MonoBehaviour {
   
    public int MusicType = -1;

    public GameObject KaiRoot;
    public GameObject GuanRoot;

    /// <summary>
    /// Tracks the state on screen. OnClick reads this field rather than the GameGlobal flag, so the
    /// two stay in step only through OnEnable and OnClick.
    /// </summary>
    public bool IsState = false;

    void OnEnable()
    {
        // Any other MusicType leaves the roots, the toggle and IsState untouched.
        if (MusicType == 0)
        {
            //背景音乐开关
            if (GameGlobal.IsMusicBg)
            {
                // When the setting is on, KaiRoot is hidden and GuanRoot shown; when off, the
                // reverse.
                KaiRoot.SetActive(false);
                GuanRoot.SetActive(true);
                gameObject.GetComponent<UIToggle>().value = true;
                IsState = true;
            }
            else
            {
                KaiRoot.SetActive(true);
                GuanRoot.SetActive(false);
                gameObject.GetComponent<UIToggle>().value = false;
                IsState = false;
            }
        }
        else if (MusicType == 1)
        {
            if (GameGlobal.IsSoundEffect)
            {
                KaiRoot.SetActive(false);
                GuanRoot.SetActive(true);
                gameObject.GetComponent<UIToggle>().value = true;
                IsState = true;
            }
            else
            {
                KaiRoot.SetActive(true);
                GuanRoot.SetActive(false);
                gameObject.GetComponent<UIToggle>().value = false;
                IsState = false;
            }
        }
    }

    void OnClick()
    {
        // Looked up on every click; if BGM is missing, the audio call is skipped.
        GameObject BGM = GameObject.Find("BGM");

        if (IsState)
        {
            if (MusicType == 0)
            {
                GameGlobal.IsMusicBg = false;

                if (BGM != null)
                {
                    BGM.GetComponent<AudioSource>().Pause();
                }
            }
            else if (MusicType == 1)
            {
                // Turning sound effects off only sets the flag; no sound is stopped here.
                GameGlobal.IsSoundEffect = false;
            }
            else
            { return; }

            KaiRoot.SetActive(true);
            GuanRoot.SetActive(false);

            IsState = false;
        }
        else
        {
            if (MusicType == 0)
            {
                GameGlobal.IsMusicBg = true;

                if (BGM != null)
                {
                    BGM.GetComponent<AudioSource>().Play();
                }
            }
            else if (MusicType == 1)
            {
                GameGlobal.IsSoundEffect = true;
            }
            else
            { return; }

            KaiRoot.SetActive(false);
            GuanRoot.SetActive(true);

            IsState = true;
        }
    }


}
