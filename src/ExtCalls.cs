/*
 * Button handler that runs one configured external action, such as saving, showing achievements or
 * leaderboards, opening the store page, buying ad removal, setting a rate flag, or closing a
 * parent menu. StartRecording waits out the menu close time in real time, then sets
 * Manager.current.video.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ExtCalls : MonoBehaviour {

	public enum Action{
		Rate,
		ShowAd,
		GameCenter,
		Share,
		RemoveAds,
		RestoreIAP,
		CrossPromo,
		Record,
		Leaderboards
	}

	public bool AutoExecute;
	public Action action;
	public CanvasRenderer myText;
    static bool CrossPromoDone;

	// Use this for initialization
	IEnumerator Start () {

		if(action == Action.ShowAd || action == Action.RemoveAds)
		{
			// Polls every frame. While noads stays 0 this coroutine never finishes and AutoExecute
			// never runs.
			while(PlayerPrefs.GetInt("noads")==0)	
				yield return null;

			Disable();
		}

		if(AutoExecute)
		{
			Execute ();
		}
	}
	
	void Disable () {
		GetComponent<Button>().interactable = false;
		myText.SetAlpha(0.4f);
	}
	
	void Remove () {
		Disable();
	}

	public void Execute()
	{

		switch(action)
		{
		case Action.ShowAd:

			Manager.Save();
			break;
			
		case Action.GameCenter:

			UnityHelper.Unity_ShowGooglePlayAchievementWin ();
			break;
			
		case Action.Share:

			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.alvara.wallsballs");

			break;
			
		case Action.RemoveAds:

			UnityHelper.Unity_Billing("removeads");

			break;
			
		case Action.RestoreIAP:

			break;
			
		case Action.Rate:

			// Manager.Save runs only the first time, while rate is still 0.
			if(PlayerPrefs.GetInt("rate") == 0)
			{
				PlayerPrefs.SetInt("rate", 1);
				
				Manager.Save();
			}

			
			break;
				
		case Action.CrossPromo:

			if(PlayerPrefs.GetInt("noads") == 0 && !CrossPromoDone)
			{
				CrossPromoDone = true;
			}
			break;

		case Action.Record:
			transform.parent.GetComponent<Menu>().CloseMenu();
			break;

		case Action.Leaderboards:
			UnityHelper.Unity_ShowGooglePlayLeaderboards("111");
			break;

		}
	}

	public void StartRecording()
	{
		StartCoroutine(Record());
	}
	IEnumerator Record()
	{
		// Real-time wait, so it finishes even if the game is paused.
		yield return StartCoroutine(MyCoroutine.WaitForRealSeconds(Menu.CloseDuration));
		Manager.current.video = true;
	}
}
