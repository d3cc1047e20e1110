/*
 * Sets up the game-over screen: it restores the saved mute state, shows the unlocked-levels panel
 * after the final level, plays a sound and asks for a periodic ad half a second later.
 */
using UnityEngine;
using System.Collections;

public class GameOverController : MonoBehaviour {
    GameOverController current;
	public GameObject UnlockedLevels;
	public CanvasGroup AdsUI;

    void Awake()
    {
        current = this;
        AudioListener.volume = PlayerPrefs.GetInt("audio", 1);
		// This uses the same levelCount - 2 bound that Helper stores as AvailableLvls.
		if (Manager.currLevel >= Application.levelCount-2) 
		{
			UnlockedLevels.SetActive(true);
		}
    }
	IEnumerator Start(){
		GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);
		Manager.ShowAdEveryParties (5);

	}

	public void DisableAdBtns()
	{ 
		AdsUI.interactable = false;
		AdsUI.alpha = 0.2f;

	}
}
