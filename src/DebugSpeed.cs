/*
 * Keeps the static speed in step with a Slider. Awake clamps the stored speed to the slider's
 * range and shows it, and slider changes write back to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugSpeed : MonoBehaviour {

	public static float speed = 25f;

	void Awake () {
		speed = Mathf.Clamp (speed, GetComponent<Slider> ().minValue, GetComponent<Slider> ().maxValue);
		GetComponent<Slider> ().value = speed;
	}

	public void changeSpeed () {
		speed = GetComponent<Slider> ().value;
	}
}
