/*
 * Shows the bubble on awake when key's PlayerPrefs value is 0, including when it was never set.
 */
using UnityEngine;

public class BringBubble : MonoBehaviour {

	public GameObject bubble;
	public string key;

	void Awake () {
		if(PlayerPrefs.GetInt(key) == 0)
			bubble.SetActive(true);
	}
}
