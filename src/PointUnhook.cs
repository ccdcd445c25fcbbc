using UnityEngine;

public class PointUnhook : MonoBehaviour {

	bool isEnter;
	float timer = 2f;

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			isEnter = true;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			isEnter = false;
            // Timer starts at two, as here, so every visit needs two seconds in the zone.
            timer = 2f;
            GameManager.Instance.isStay = false;
		}
	}


	private void OnTriggerStay(Collider other)
	{
		if (isEnter && GameManager.Instance.cargoUp)
		{
            if (timer < 0f)
            {
                // Fires once per entry; isStay makes an unhook before leaving finish the delivery.
                isEnter = false;            
                GameManager.Instance.isStay = true;
                Messager.Instance.ShowMsg("Unhook Cargo!");
            }
            else
            {
                timer -= Time.deltaTime;
            }
		}
	}
}
