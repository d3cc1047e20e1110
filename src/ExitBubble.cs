/*
 * Exit confirmation popup. Start registers it as the static instance and pauses the game. Close
 * plays the closing animations and waits their length in real time. It then restores time,
 * destroys ExitWindows and sets ExitControl.exitSwitch again.
 */
using UnityEngine;
using System.Collections;

public class ExitBubble : MonoBehaviour {
	
	GameObject bubble;
	public GameObject ExitWindows;
	public static ExitBubble instance;

	void Start ()
	{
		instance = this;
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
		// A real-time wait is required because timeScale is 0 here.
		yield return StartCoroutine(MyCoroutine.WaitForRealSeconds(dur));
		Time.timeScale = 1f;
		
		Destroy (ExitWindows);
		ExitControl.exitSwitch = true;
		
	}
	
}
