/*
 * Switches the camera, the unhook button and the trigger points between carrying and not carrying
 * a trailer. Up moves to the carrying state and lights the destination point. Unhook and
 * UnHookDestroy both go back through SetConf, which restores the camera and brings the pickup
 * points back after five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CargoController : MonoBehaviour {

    public Transform player;
    public RCC_Camera camConf;
    public GameObject[] pointsCagro;
    public GameObject btnUnhook;
    public GameObject[] pointsUnhook;

    public void Up(int id)
	{
        GameManager.Instance.OffInfoPanel();
        camConf.distance = 20;
        camConf.height = 7;
        ActivePoints(false);
        btnUnhook.SetActive(true);
        SetCity(id);
    }

    public void Unhook(RCC_TruckTrailer _trailer)
	{
        SetConf();
        _trailer.Unhook();
    }

    public void UnHookDestroy(RCC_TruckTrailer trail)
	{
        SetConf();
        Destroy(trail.gameObject);
        foreach (var item in pointsUnhook)
        {
            item.SetActive(false);
        }
    }

    void SetConf()
	{
        camConf.distance = 10;
        camConf.height = 6;
        StartCoroutine(DelayActive());
        btnUnhook.SetActive(false);
    }

    IEnumerator DelayActive()
	{
        yield return new WaitForSeconds(5f);
        ActivePoints(true);
    }

    /// <summary>
    /// The unhook points are hidden whatever the flag is, and the null check skips pickup points
    /// whose objects are gone.
    /// </summary>
    void ActivePoints(bool isActive)
	{
        foreach (var cargo in pointsCagro)
        {
            if(cargo != null)
                cargo.SetActive(isActive);
        }
        foreach (var item in pointsUnhook)
        {
            item.SetActive(false);
        }
    }

    void SetCity(int index)
    {
        // id is 1-based, so city 1 shows pointsUnhook[0].
        pointsUnhook[index-1].SetActive(true);
    }

}
