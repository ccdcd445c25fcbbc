/*
 * Pickup trigger for one trailer. Entering shows the trailer's info. Staying more than three
 * seconds connects the trailer's joint to the player's rigidbody and hands the trailer to
 * GameManager.UpCargo.
 */
using UnityEngine;


public class PointCargo : MonoBehaviour {


    bool isEnter;
    float timer;
    public RCC_TruckTrailer trailer;
    public ConfigurableJoint joint;
    Transform player;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isEnter = true;
            GameManager.Instance.OnInfoPanel(trailer.numCity, trailer.money, trailer.cargoName);
        }
    }


    void Up()
    {
        joint.connectedBody = player.GetComponent<Rigidbody>();
        GameManager.Instance.UpCargo(trailer);
    }

    private void OnTriggerStay(Collider other)
    {
        if (isEnter && other.tag == "Player")
        {
            timer += Time.deltaTime;
            if (timer > 3f)
            {
                timer = 0f;
                player = other.transform;
                Up();
                // Clearing isEnter stops repeat hooks until the player leaves and enters again,
                // and leaving early resets the timer.
                isEnter = false;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isEnter = false;
            timer = 0f;
        }
    }

}
