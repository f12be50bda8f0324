/*
 * Runs a timed tap minigame through a small state machine in Update. State 0 waits until two hours
 * have passed since activityData.PlanTreeTime and then shows the start button. State 1 plays a
 * three-second countdown, and state 2 counts taps on this object for a fixed window. State 3 waits
 * after the tap count has been sent to the server. The start and end buttons move the game between
 * states, and UpdateEnd turns the stored tap count into the displayed reward.
 */
using System;
using UnityEngine;
using Robot;

public class Activity_11 : MonoBehaviour
{
    public GameObject                      StartUI;
    public GameObject                      TreeUI;
    public GameObject                      EndUI;
    public GameObject                      StartButton;
    /// <summary>
    /// Taps counted during state 2. The count is reset only by OnClickEndButton and is capped at 40
    /// inside UpdateEnd.
    /// </summary>
    private int                            clickCount = 0;
    public UILabel                         TimeText;
    public UILabel                         NextTimeText;
    private DateTime                       StartTime;
    public GameObject                      CountDown;
    public GameObject                      TreeRoot;
    private DateTime                       StartCountdownTime;
    public UILabel                         TotalText;
    public UILabel                         RewardText;
    /// <summary>
    /// 0 waits for the cooldown, 1 is the countdown, 2 is tapping and 3 is finished. OnEnable does
    /// not reset this value.
    /// </summary>
    private int                            curState = 0;
    /// <summary>
    /// Length of the tapping window in seconds. State 2 actually runs until fixedTime + 2 seconds
    /// have elapsed.
    /// </summary>
    private long                           fixedTime = 3;

    public void OnEnable()
    {
        // Both start hidden. State 0 re-shows the start button once the cooldown has passed.
        StartButton.SetActive(false);
        CountDown.SetActive(false);
    }
    
    void Update()
    {
        switch (curState)
        {
            case 0:
                {
                    if (!StartButton.activeSelf)
                    {
                        TimeSpan curTimeSpan = DateTime.Now - Robot.Hero.playerData.activityData.PlanTreeTime;
                        if (curTimeSpan.TotalSeconds < 2 * 60 * 60)
                        {
                            // The remaining time is built from the elapsed parts, counting down
                            // from 2:00:00. After 0:30:15 elapsed this shows 1:29:44.
                            NextTimeText.text = "距离下次摇钱还有：" + (1 - curTimeSpan.Hours).ToString() + ":" + (60 - curTimeSpan.Minutes - 1).ToString() + ":" + (60 - curTimeSpan.Seconds - 1).ToString();
                        }
                        else 
                        {
                            StartButton.SetActive(true);
                        }
                    }
                }
                break;

            case 1:
                {
                    TimeSpan curTimeSpan = DateTime.Now - StartCountdownTime;
                    if (!CountDown.activeSelf)
                    {
                        CountDown.SetActive(true);
                        TreeRoot.SetActive(false);
                    }
                    // At 0.4 s Seconds is 0, so the label shows 3. At 2.7 s it shows 1, between 3
                    // and 4 s it shows the start word, and at 4 s the tap phase begins.
                    if (curTimeSpan.TotalSeconds < 3 + 1)
                    {
                        if (curTimeSpan.TotalSeconds < 3)
                        {
                            CountDown.GetComponent<UILabel>().text = (3 - curTimeSpan.Seconds).ToString();
                        }
                        else 
                        {
                            CountDown.GetComponent<UILabel>().text = "开始";
                        }
                    }
                    else
                    {
                        CountDown.SetActive(false);
                        TreeRoot.SetActive(true);
                        curState = 2;
                        // Taps are timed from here, so the second spent on the start word is not
                        // counted against the window.
                        StartTime = DateTime.Now;
                    }
                }
                break;
            case 2:
                {
                    TimeSpan curTimeSpan = DateTime.Now - StartTime;
                    if (curTimeSpan.TotalSeconds < fixedTime + 2)
                    {
                        // Shows whole seconds left, then hundredths. With fixedTime 3 and 1.25 s
                        // elapsed, 4 - 1 = 3 and (1000 - 250) / 10 = 75, giving 03:75.
                        TimeText.text = "0"+(fixedTime + 1 - curTimeSpan.Seconds).ToString() +":" +((1000 - curTimeSpan.Milliseconds)/10).ToString();
                    }
                    else
                    {
                        // While either panel is missing the state stays 2, so this check repeats
                        // every frame and no count is sent.
                        if (EndUI == null || TreeUI == null)
                        {
                            return;
                        }
                        TreeUI.SetActive(false);
                        EndUI.SetActive(true);
                        
                        // 发送协议
                        Common.PK_PlayTree_CMD send = new Common.PK_PlayTree_CMD();
                        send.PlayTreeNum = clickCount;
                        Global.Send(send, true);

                        // Moving to state 3 right after sending means the tap count goes out once
                        // per round.
                        curState = 3;
                    }
                }
                break;
            case 3:
                break;
        }
    }
    
    public void OnClickStartButton()
    {
        if (StartUI == null || TreeUI == null)
        {
            return;
        }
        StartButton.SetActive(false);
        StartUI.SetActive(false);
        TreeUI.SetActive(true);
        // State 1 measures the countdown from this moment.
        StartCountdownTime = DateTime.Now;

        curState = 1;       
    }
    
    public void OnClickEndButton()
    {
        if(StartUI == null || EndUI == null)
        {
            return ;
        }

        StartUI.SetActive(true);
        EndUI.SetActive(false);
        clickCount = 0;
        // Back in state 0, the start button hidden by OnClickStartButton reappears only when
        // Update finds two hours since PlanTreeTime.
        curState = 0;

    }
        
    /// <summary>
    /// NGUI sends OnClick to the clicked object. Only taps in state 2 are counted.
    /// </summary>
    void OnClick()
    {
        // 当进入图标点击状态时
        if (curState == 2)
        {
            clickCount++;

            // Rebind resets the tree animator before Play is set, so every tap restarts the
            // animation. Every particle system under Effects is then replayed.
            GameObject.Find("Yaoqianshu").GetComponent<Animator>().Rebind();
            GameObject.Find("Yaoqianshu").GetComponent<Animator>().SetBool("Play", true);

            ParticleSystem[] ps = GameObject.Find("Effects").GetComponentsInChildren<ParticleSystem>();
            foreach( ParticleSystem p in ps)
            {
                p.Play();
            }
            
        }
    }

    public void UpdateEnd()
    {
        if (clickCount >= 40)
        {
            // The clamp overwrites the stored count itself, so the reward is worth at most 40
            // taps.
            clickCount = 40;
        }
        // The reward scales with machine level. Level 50 and 20 taps give 50 / 25 * 20 * 9000 =
        // 360000, and times 10 gives 3600000.
        int money = (int)((Robot.Hero.playerData.GetPlayerMachineData().Level / 25f) * clickCount * 9000f);
        money = money * 10;
        TotalText.text = "点击次数：" + clickCount.ToString();
        RewardText.text = "获得银币奖励：" + money.ToString();

      
    }
}
