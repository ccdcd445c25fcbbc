/*
 * Points a world-space arrow toward one of the cities while cargo is carried. ShowArrow picks the
 * city and turns the arrow on, Update turns it each frame, and HideArrow stops both.
 */
using UnityEngine;

public class ArrowIndicator : MonoBehaviour {

    public Transform target;
    public Transform arrow;
    public GameObject[] cities;

    bool isActive;

    private void Update()
	{
        if(isActive)
		{
            // The target's height is replaced with the arrow's own, so the arrow turns only around
            // the vertical axis.
            Vector3 lookAtTargetPosition = new Vector3(target.position.x, arrow.position.y, target.position.z);
            arrow.rotation = Quaternion.Slerp(arrow.rotation, Quaternion.LookRotation(lookAtTargetPosition - arrow.position), Time.deltaTime * 3f);
        }
    }

    public void HideArrow()
	{
        isActive = false;
        arrow.gameObject.SetActive(false);
    }

    public void ShowArrow(int index)
	{
        // index is 1-based, so city 1 reads cities[0].
        target = cities[index - 1].transform;
        isActive = true;
        arrow.gameObject.SetActive(true);
    }
}
