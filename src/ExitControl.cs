/*
 * While enabled, spawns the exit panel whenever UnityHelper raises ExitWindows. Escape with
 * exitSwitch set clears it and calls Unity_ExitApp. Otherwise Escape closes the current
 * ExitBubble, which sets the switch again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitControl : MonoBehaviour {

	public GameObject ExitPanel;
	public static bool exitSwitch = true;

	void OnEnable()
	{
		UnityHelper.ExitWindows += exitWinOpen;
	}

	void OnDisable()
	{
		UnityHelper.ExitWindows -= exitWinOpen;
	}

	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))  
		{
			if(exitSwitch){
				exitSwitch = false;
				UnityHelper.Unity_ExitApp();
			}else{
				ExitBubble.instance.Close();
			}

		}
	}

	public void exitWinOpen()
	{
		Instantiate(ExitPanel);
	}
	 

	public void exitGame()
	{
		Application.Quit();
	}
}
