/*
 * Pauses the game while a popup bubble is shown. Close plays the closing animations, waits out
 * their length, restores time and hides the bubble's grandparent object.
 */
using UnityEngine;
using System.Collections;

public class Bubble : MonoBehaviour
{

    GameObject bubble;

	void Start ()
	{
		bubble = transform.parent.parent.gameObject;
		transform.parent.localScale = new Vector3 (0,0,0);
		Time.timeScale = 0f;
	}
	
	public void Close()
	{
		StartCoroutine (enumClose ());
	}
	IEnumerator enumClose()
	{

		GetComponent<EaseAnimator>().Play(0);
		transform.parent.GetComponent<EaseAnimator>().Play(1);
		float dur = transform.parent.GetComponent<EaseAnimator>().animations[1].duration + transform.parent.GetComponent<EaseAnimator>().animations[1].delay;
		// Waits in real time because timeScale is still 0, so a scaled wait would never finish.
		yield return StartCoroutine(MyCoroutine.WaitForRealSeconds(dur));
		Time.timeScale = 1f;
		bubble.SetActive (false);
	}

}
