/*
 * Pops a button from half to full size each time it is enabled, staggered by order: order 2 starts
 * after 0.3 seconds.
 */
using UnityEngine;

public class BtnShowTween : MonoBehaviour {

    public int order;
    float delay = 0.15f;
    private void OnEnable()
    {
        transform.localScale = Vector3.one / 2f;
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, "time", 0.6f, "delay", delay * order, "easetype", iTween.EaseType.easeOutElastic));
    }


	private void OnDisable()
	{
        iTween.Stop(gameObject);
    }

}
