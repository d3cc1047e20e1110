using UnityEngine;
using UnityEngine.UI;

public class Scoring : MonoBehaviour {

	public static Scoring current;
	Text label;

	void Awake ()
	{
		current = this;
		label = GetComponentInChildren<Text> ();
	}

	void Update ()
	{
		label.text = Manager.printedScore.ToString ();
	}

	// Animations 0 and 1 are the enter pair, 2 and 3 the exit pair, as for the timer panel.
	public void EaseIn ()
	{
		GetComponent<EaseAnimator> ().Play (0);
		GetComponent<EaseAnimator> ().Play (1);
	}

	public void EaseOut ()
	{
		GetComponent<EaseAnimator> ().Play (2);
		GetComponent<EaseAnimator> ().Play (3);
	}
}
