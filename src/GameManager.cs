/*
 * Scene-wide hub that tracks the hooked trailer and routes events between the trigger points,
 * cargo controller, arrow, timer, money and save scripts. UpCargo starts a delivery. UnhookCargo
 * completes it when the truck is inside the destination zone, or otherwise just drops the trailer.
 * UnHookLostTime ends it as a loss. PointUnhook reads cargoUp and sets isStay.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

    static GameManager instance;

    public Transform player;
    public CargoController cargo;
    RCC_TruckTrailer curTrailer;
    public GameObject infoPanel;
    public Text numCity;
    public Text money;
    public ArrowIndicator arrow;
    public TimeManager timeMng;
    public Money moneyScr;
    public bool cargoUp;
    public bool isStay;
    public SaveCargo save;
    public Text descrTxt;
    public Text winMoney;
    public Canvas winC;
    public Canvas loseC;



    public static GameManager Instance { get { return instance; } }

    private void Awake()
	{
        // Awake overwrites the field, so Instance returns the last GameManager to wake.
        instance = this;

    }


    public void UpCargo(RCC_TruckTrailer trailer)
	{
        cargoUp = true;
        arrow.ShowArrow(trailer.numCity);
        curTrailer = trailer;
        cargo.Up(trailer.numCity);
        timeMng.ShowTime(trailer.time);
    }

    public void UnhookCargo()
	{
		if (isStay)
		{
            FinishCargo();

        }
        else
		{
            cargoUp = false;
            arrow.HideArrow();
            cargo.Unhook(curTrailer);
            timeMng.HideTime();
            // Storing the remaining timer back on the trailer lets UpCargo resume the countdown
            // from that value when the same trailer is hooked again.
            curTrailer.time = timeMng.timer;
        }
    }

    
    public void UnHookLostTime()
    {
        isStay = false;
        cargoUp = false;
        arrow.HideArrow();
        cargo.UnHookDestroy(curTrailer);
        save.UpdTrailers();
        Lose();
    }

    public void FinishCargo()
    {
        isStay = false;
        cargoUp = false;
        arrow.HideArrow();
        timeMng.HideTime();
        moneyScr.AddMoney(curTrailer.money);
        cargo.UnHookDestroy(curTrailer);
        save.UpdTrailers();
        Win();
    }

    void Win()
	{
        winC.enabled = true;
        winMoney.text = "+" + curTrailer.money;
    }

    void Lose()
	{
        loseC.enabled = true;
    }

    public void OnInfoPanel(int _city, int _money, string cargoName)
	{
        if (!cargoUp)
        {
            string city = string.Empty;
            infoPanel.SetActive(true);
            // Cities 1 to 3 map to names, and any other number leaves the destination blank.
            switch (_city)
            {
                case 1:
                    city = "Houseville";
                    break;
                case 2:
                    city = "Rockstone";
                    break;
                case 3:
                    city = "Woodward";
                    break;
                default:
                    break;
            }
            numCity.text = "Destination: " + city;
            money.text = "Reward: " + _money.ToString();
            descrTxt.text = "Cargo: " + cargoName;
        }

    }

    public void OffInfoPanel()
	{
        infoPanel.SetActive(false);
    }

    public void RewardMoney()
    {
        // The 100 coins are added only when ShowRewardedAd returns true.
        if (Ads.Instance.ShowRewardedAd())
        {
            moneyScr.AddMoney(100);
        }
    }


}
