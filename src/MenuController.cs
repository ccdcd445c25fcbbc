/*
 * Menu loader that starts one asynchronous scene load and animates a loading label until the load
 * finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuController : MonoBehaviour {

    public Text txtLoad;
    bool isStarting;

    private void Awake()
	{
        Application.targetFrameRate = 60;
	}

    public void StartGame(string sceneName)
	{
		// isStarting keeps repeated button presses from starting a second load.
		if (!isStarting)
        {
            StartCoroutine(LoadScene(sceneName));
            isStarting = true;
        }
    }

    IEnumerator LoadScene(string sceneName)
	{
        txtLoad.gameObject.SetActive(true);
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneName);
        // isDone is checked only after a full cycle of four 0.15-second steps, so the dots repeat
        // every 0.6 seconds.
        while (!asyncLoad.isDone)
        {
            txtLoad.text = "Loading";
            yield return new WaitForSeconds(0.15f);
            txtLoad.text = "Loading.";
            yield return new WaitForSeconds(0.15f);
            txtLoad.text = "Loading..";
            yield return new WaitForSeconds(0.15f);
            txtLoad.text = "Loading...";
            yield return new WaitForSeconds(0.15f);
        }
    }

}
