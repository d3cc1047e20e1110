/*
 * Times and plays the menu's closing animation, the EaseAnimator's second, which must exist by
 * Awake.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	public static float CloseDuration;

	void Awake ()
	{
		EaseAnimation close = GetComponent<EaseAnimator> ().animations [1];
		CloseDuration = close.delay + close.duration;
	}

	public void CloseMenu ()
	{
		GetComponent<EaseAnimator> ().Play (1, true);
	}
}
