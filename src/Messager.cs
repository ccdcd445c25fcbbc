/*
 * Shared on-screen message: ShowMsg sets the text and runs a coroutine that fades it in, holds it
 * and fades it out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Messager : MonoBehaviour {

    static Messager instance;
    public Text txtMsg;


    public static Messager Instance { get { return instance; } }

    private void Awake()
    {
        instance = this;
    }

    public void ShowMsg(string msg)
	{
        txtMsg.text = msg;
        StartCoroutine(ShowTextCor());
    }

    IEnumerator ShowTextCor()
    {
        txtMsg.gameObject.SetActive(true);
        // Alpha rises by each frame's delta time, so the fade in takes about one second whatever
        // the frame rate. The text then holds for two seconds, and the fade out mirrors the fade
        // in.
        for (float f = 0; f <= 1f; f += Time.deltaTime)
		{
            txtMsg.color = new Color(1f, 1f, 1f, f);
            yield return null;
		}
        txtMsg.color = new Color(1f, 1f, 1f, 1f);

        yield return new WaitForSeconds(2f);
        for (float f = 1f; f >= 0f; f -= Time.deltaTime)
        {
            txtMsg.color = new Color(1f, 1f, 1f, f);
            yield return null;
        }
        txtMsg.color = new Color(1f, 1f, 1f, 0);
        txtMsg.gameObject.SetActive(false);
    }

}
