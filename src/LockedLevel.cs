/*
 * One level-grid button whose sibling index is its level number. It hides itself beyond the
 * playable count and disables levels above the saved highest for the current difficulty, unless
 * "noads" is nonzero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class LockedLevel : MonoBehaviour {
	TextMeshProUGUI myTextUI;
	int myGridPos;
	CanvasRenderer childRenderer;
	void Awake()
	{
		myTextUI = GetComponentInChildren<TextMeshProUGUI>();
		myGridPos = transform.GetSiblingIndex();
		childRenderer = transform.FindChild("Text").GetComponent<CanvasRenderer>();
	}
	void OnEnable()
	{
		if (transform.GetSiblingIndex() >= Helper.AvailableLvls)
			gameObject.SetActive(false);
		if (gameObject.activeSelf)
		{
			myTextUI.text = myGridPos.ToString("00");
			if (PlayerPrefs.GetInt("noads") != 0)
				return;
			string diff = LevelDifficulty.easy ? "easy" : "hard"; 
			if (myGridPos > LevelsPage.GetHighestLvl(diff))
			{
				GetComponent<Button>().interactable = false;
				childRenderer.SetAlpha(0.3f);
			}
			else
			{
				GetComponent<Button>().interactable = true;
				childRenderer.SetAlpha(1f);
			}
		}
	}
	public void LoadLevel()
	{
		StartCoroutine(enumLoad());
	}

	IEnumerator enumLoad()
    {
        // WaitForSeconds runs in scaled time, so at timeScale 20 the half-second wait lasts about
        // 0.025 real seconds while scaled animations speed up.
        Time.timeScale = 20;
        if (Application.loadedLevelName!="MainMenu")
        LevelLoader.Reloader.CloseScreen(false);
		
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1;
		LevelsPage._Animator.Play(1,true);
		// The grid index becomes currLevel and the difficulty's counter, and scene index + 1 then
		// loads that level.
		Manager.currLevel=myGridPos;
		if(LevelDifficulty.easy) Manager.currLvlEasy=Manager.currLevel;
		else Manager.currLvlHard=Manager.currLevel;
		yield return new WaitForSeconds(LevelsPage._Animator.animations[1].duration + .05f);

        Application.LoadLevel(Manager.currLevel+1);
    }
}
