// Stand-ins for Realistic Car Controller's camera and truck trailer: the fields that the
// scripts set and read, and a trailer that lets go of the truck when it is unhooked.
using UnityEngine;

public class RCC_Camera : MonoBehaviour {

    public float distance, height;
}

public class RCC_TruckTrailer : MonoBehaviour {

    public int numCity, money;
    public float time;
    public string cargoName;

    public void Unhook()
    {
        GetComponent<ConfigurableJoint>().connectedBody = null;
    }
}
