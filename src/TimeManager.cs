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
            // Runs once the timer drops below zero; this frame still writes the text.
            if (timer < 0)
            {
                TimeOver();
            }
            time = TimeSpan.FromSeconds(timer);
            // TimeSpan text is hours:minutes:seconds, so this shows the first two fields: 90
            // seconds gives "00:01:30", displayed as "00:01".
            string[] t = time.ToString().Split(":"[0]);
            timeTxt.text = t[0] + ":" + t[1];
        }
        
    }

    public void ShowTime(float _time)
    {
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
