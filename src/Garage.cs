/*
 * Garage screen for spending saved money on three truck stats, speed, power and control, each
 * ranging from 0 to 10. The values load from PlayerPrefs in Start and are written back after every
 * purchase. When money is short, the chosen stat is remembered and a reward panel offers it for an
 * ad instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class Garage : MonoBehaviour {

    public Text[] charTxt;
    public Image[] charImg;
    public Text moneyTxt;
    int money;
    public GameObject panelReward;

    public GameObject[] btns;
    int oldId;


    int[] charTruck = new int[3];
    // Start is called before the first frame update
    void Start()
    {
        money = PlayerPrefs.GetInt("money", 0);
        charTruck[0] = PlayerPrefs.GetInt("speed", 0);
        charTruck[1] = PlayerPrefs.GetInt("power", 0);
        charTruck[2] = PlayerPrefs.GetInt("control", 0);
        UpdateUI();
    }

    public void AddChar(int id)
    {
        if(money >= 50)
        {
            // One step costs 50 coins, and a stat already at 10 is neither raised nor charged.
            if(charTruck[id] < 10)
            {
                charTruck[id]++;
                PlayerPrefs.SetInt("speed", charTruck[0]);
                PlayerPrefs.SetInt("power", charTruck[1]);
                PlayerPrefs.SetInt("control", charTruck[2]);
                money -= 50;
                PlayerPrefs.SetInt("money", money);
                UpdateUI();
            }
        }
        else
		{
            oldId = id;
            panelReward.SetActive(true);
        }

    }

    public void AddCharReward()
    {
        if (Ads.Instance.ShowRewardedAd())
        {

            // oldId is the stat the player last tried to buy without enough money, and this path
            // takes no coins.
            if (charTruck[oldId] < 10)
            {
                charTruck[oldId]++;
                PlayerPrefs.SetInt("speed", charTruck[0]);
                PlayerPrefs.SetInt("power", charTruck[1]);
                PlayerPrefs.SetInt("control", charTruck[2]);
                UpdateUI();
                panelReward.SetActive(false);
            }
        }
    }

    void UpdateUI()
    {
        moneyTxt.text = money.ToString();
        for (int i = 0; i < 3; i++)
        {
            charTxt[i].text = charTruck[i].ToString() + "/10";
            // fillAmount takes values from 0 to 1, so a stat of 4 fills 0.4 of the bar.
            charImg[i].fillAmount = charTruck[i] / 10f;
            if (charTruck[i] >= 10)
                btns[i].SetActive(false);
        }
    }
}
