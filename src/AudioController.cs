/*
 * Shows and toggles global sound. Start loads the saved 0/1 volume into AudioListener and labels
 * the child Text. SwitchAudio flips the volume, relabels, saves it and closes a parent Menu if
 * there is one.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioController : MonoBehaviour {

	Text label;
	string state;
    
	// Use this for initialization
	void Start () {
		label = GetComponentInChildren<Text>();
		AudioListener.volume = PlayerPrefs.GetInt("audio", 1);
		state = AudioListener.volume == 0 ? EntitiesManager.GetLocalizedText("AUDIO OF",EntitiesManager.WordCase.None) : EntitiesManager.GetLocalizedText("AUDIO ON",EntitiesManager.WordCase.None);
		
		label.text = state;
	}
	
	public void SwitchAudio()
	{
		// Only exactly 1 counts as on, so a volume such as 0.5 switches to 1.
		AudioListener.volume = AudioListener.volume == 1 ? 0 : 1;
		state = AudioListener.volume == 0 ? EntitiesManager.GetLocalizedText("AUDIO OF",EntitiesManager.WordCase.None) : EntitiesManager.GetLocalizedText("AUDIO ON",EntitiesManager.WordCase.None);
		label.text = state;
		PlayerPrefs.SetInt("audio", (int)AudioListener.volume);
		
		if(transform.parent.GetComponent<Menu>() != null)
			transform.parent.GetComponent<Menu>().CloseMenu();
		
	}
}
