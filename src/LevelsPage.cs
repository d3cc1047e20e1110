/*
 * Level-selection panel that animates in on enable and out on Close, then deactivates itself. Its
 * statics hold the highest easy and hard levels, which Helper loads and Hole raises.
 */
using UnityEngine;
using System.Collections;

public class LevelsPage : MonoBehaviour {
    float waitTime;
    public static EaseAnimator _Animator;
    public static int HighestEasyLvl;
    public static int HighestHardLvl;
    public GameObject Image;
    void Awake()
    {
		// Outside the main menu, the image is hidden past level 140.
		if (Manager.currLevel >140&& Application.loadedLevelName!="MainMenu")
			Image.SetActive (false);
		else Image.SetActive (true);
		_Animator = GetComponent<EaseAnimator> ();
        waitTime = _Animator.animations[1].duration;
    }
	void OnEnable()
	{
		GetComponent<CanvasGroup>().interactable = true;
		GetComponent<CanvasGroup>().blocksRaycasts = true;
		GetComponent<EaseAnimator>().Play(0,true);
	}
	public void Close()
	{
		if (Application.loadedLevelName != "MainMenu") {
			print (Manager.currLevel + " " + (Application.levelCount - 2));
			// Outside the main menu, the panel cannot be closed once currLevel reaches the last
			// level scene.
			if (Manager.currLevel >= Application.levelCount - 2){
				return;
			}
			StartCoroutine (EnumClose ());
		} else
			StartCoroutine (EnumClose ());
	}
	IEnumerator EnumClose()
	{
		print (waitTime);
		// Input is blocked during the close animation, and OnEnable restores it.
		GetComponent<CanvasGroup>().interactable = false;
		GetComponent<CanvasGroup>().blocksRaycasts = false;
		GetComponent<EaseAnimator>().Play(1,true);
		yield return new WaitForSeconds(waitTime);
		gameObject.SetActive(false);
	}
	void OnDisable()
	{

	}
    public static int GetHighestLvl(string diff)
    {
        return (diff == "easy" ? HighestEasyLvl : HighestHardLvl);
    }
}
