/*
 * Swaps which of two canvases is enabled when pausing and resuming, and leaves play by loading the
 * scene named garage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour {

    public Canvas main;
    public Canvas pause;

    void Awake()
    {
    }

    public void Pause()
    {
        pause.enabled = true;
        main.enabled = false;
    }

    public void Resume()
    {
        pause.enabled = false;
        main.enabled = true;
    }

    public void ExitGame()
    {
        SceneManager.LoadScene("garage");
    }
}
