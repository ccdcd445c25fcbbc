/*
 * Counts a float timer down by frame time while enabled and writes it to a UI text as minutes and
 * seconds. When the timer drops below zero, it hides the text and calls
 * GameManager.Instance.UnHookLostTime. ShowTime sets the start value and turns counting on, and
 * HideTime turns it off.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TimeManager : MonoBehaviour
{
    public Text timeTxt;
    public float timer = 10;
    TimeSpan time;
    private bool isEnable = false;

    void Update()
    {
        if(isEnable)
        {
            timer -= Time.deltaTime;
            if (timer < 0)
            {
                // TimeOver stops later frames from counting, but this frame still formats the
                // negative timer below.
                TimeOver();
            }
            time = TimeSpan.FromSeconds(timer);
            // TimeSpan text is hours:minutes:seconds, so this shows the last two fields without
            // the seconds' fraction: 90 seconds gives "00:01:30", displayed as "01:30".
            string[] t = time.ToString().Split(":"[0]);
            timeTxt.text = t[1] + ":" + t[2].Substring(0, 2);
        }
        
    }

    public void ShowTime(float _time)
    {
        // Calling this while the timer is running restarts the countdown from the new value.
        timer = _time;
        isEnable = true;
        timeTxt.gameObject.SetActive(true);
    }

    public void HideTime()
    {
        isEnable = false;
        timeTxt.gameObject.SetActive(false);
    }

    private void TimeOver()
    {
        HideTime();
        GameManager.Instance.UnHookLostTime();
    }
}
