using UnityEngine;
using UnityEngine.UI;

public class BtnShake : MonoBehaviour {

    Button btn;


    // Start is called before the first frame update
    void Start()
    {
        btn = GetComponent<Button>();
        // Every click plays a quarter-second elastic scale shake on this button.
        btn.onClick.AddListener(Shake);
    }

    void Shake()
	{
        iTween.ShakeScale(gameObject, iTween.Hash("x", 0.2f, "y", 0.2f, "z", 0.2f, "time", 0.25f, "easetype", iTween.EaseType.easeInOutElastic));
    }
}
