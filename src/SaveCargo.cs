/*
 * Remembers delivered trailers across sessions. A trailer object that no longer exists is saved as
 * 1 under "trailer" plus its index, and Start hides the saved ones.
 */
using UnityEngine;

public class SaveCargo : MonoBehaviour {

    public GameObject[] trailers;


    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < trailers.Length; i++)
        {
            if(PlayerPrefs.GetInt("trailer" + i) == 1)
			{
                trailers[i].SetActive(false);
            }
        }
    }

    public void UpdTrailers()
    {
        // The one-second delay lets Destroy finish, so the delivered trailer already compares
        // equal to null.
        Invoke("SaveTrailer", 1f);
    }

    void SaveTrailer()
	{
        int tr = 0;
        foreach (var trailer in trailers)
        {
            if(trailer == null)
			{
                PlayerPrefs.SetInt("trailer" + tr, 1);
            }
            tr++;
        }
    }


    public void DeletePrefs()
	{
        PlayerPrefs.DeleteAll();
    }

}
