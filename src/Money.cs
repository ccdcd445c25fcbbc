/*
 * Keeps the in-game balance in step with the "money" PlayerPrefs key that Garage also reads,
 * saving right after every change.
 */
using UnityEngine;
using UnityEngine.UI;


public class Money : MonoBehaviour {

    public Text moneyTxt;
    private int curMoney;

    private void Start()
	{
        curMoney = PlayerPrefs.GetInt("money", 0);
        UpdateUI();
    }

    public void AddMoney(int amount)
    {
        curMoney += amount;
        PlayerPrefs.SetInt("money", curMoney);

        // The shake goes on the label's parent, so the whole money display pulses.
        iTween.ShakeScale(moneyTxt.transform.parent.gameObject, iTween.Hash("x", 0.2f, "y", 0.2f, "z", 0.2f, "time", 0.25f, "easetype", iTween.EaseType.easeInOutElastic));
        UpdateUI();
    }

    private void UpdateUI()
    {
        moneyTxt.text = curMoney.ToString();
    }
}
