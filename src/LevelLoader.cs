/*
 * One component per menu button; type decides what LoadLevel does: go home, reload, wipe saved
 * data, go to the next level, or open the level grid. Scene changes first close the parent Menu
 * and the screen items, then wait before loading. The reload instance is stored in Reloader so
 * other scripts can close its screen.
 */
using UnityEngine;
using System.Collections;

public class LevelLoader : MonoBehaviour {
	public static LevelLoader Reloader;
	public GameObject[] screenItems;
	public GameObject CanvasLevels;
	public float timeToWait;
	public enum Type
	{
		start,next,reload,reset,home
	}
	public Type type;
	public bool easy;
	public int test;
	void Awake() 
	{
		if(type==Type.reload)Reloader=this;

		ClosePlay ();
	}
	public void LoadLevel(bool ignoreOtherAnimations = false)
	{
		EaseAnimation.ReadyToBackward = true;
		// ReadyToBackward is set even when the click is ignored. Clicks are ignored while any
		// DOTween tween is playing, unless ignoreOtherAnimations is true.
		if (!ignoreOtherAnimations && DG.Tweening.DOTween.TotalPlayingTweens() > 0)
			return;
		switch (type) 
		{
		case Type.home: 
            StartCoroutine(enumLoadLevel(0));
			break;
			case Type.reload:
				// A zero from getCurrentPhysical() shows the PlayAdTip popup instead of loading.
				if(UnityHelper.Instance.getCurrentPhysical()==0){
					PlayAdTip.Instances.ShowWinOpen();
					break;
				}

			// Reload loads scene currLevel + 1, capped at scene 141 above level 140.
			if (Manager.currLevel > 140)
				StartCoroutine(enumLoadLevel(141));
			else StartCoroutine(enumLoadLevel(Manager.currLevel + 1));
			break;
		case Type.reset: 
			PlayerPrefs.DeleteAll();
			Manager.currLvlHard=Manager.currLvlEasy=Manager.currLevel = 0;
            StartCoroutine(enumLoadLevel(0));
			break;
		case Type.next:
			// For example, currLevel 4 gives scene 6, clamped to the last valid scene index.
			StartCoroutine(enumLoadLevel(Mathf.Clamp(Manager.currLevel + 2,0,Application.levelCount - 1)));
			break;
		case Type.start:
				if(UnityHelper.Instance.getCurrentPhysical()==0){
					PlayAdTip.Instances.ShowWinOpen();
					break;
				}
			LevelDifficulty.easy=easy;			
			Manager.Load();
			if(test!=0) Manager.currLvlHard=Manager.currLvlEasy=Manager.currLevel = test; //TEST VALUE
			SetAction(true);
			break;
		
		}
	}
	IEnumerator enumLoadLevel(int level)
	{		
		if (transform.parent.GetComponent<Menu>())
		{
			// When the parent has a Menu, its close duration replaces the Inspector value.
			timeToWait = Menu.CloseDuration;
            transform.parent.GetComponent<Menu>().CloseMenu();
		}
		CloseScreen();
		// The scene loads 0.1 s before timeToWait ends.
		yield return StartCoroutine(MyCoroutine.WaitForRealSeconds(timeToWait - .1f));
		Application.LoadLevel(level);
	}
	public void SetAction(bool _switch)
	{
        if (UnityHelper.Instance.getCurrentPhysical() != 0)
        {
            CanvasLevels.SetActive(_switch);
        }
        else
        {
            PlayAdTip.Instances.ShowWinOpen();
            Debug.Log("电量为空时  不能进行");
        }
	}

	public void BringScreen()
	{
		foreach(GameObject obj in screenItems)
		{obj.GetComponent<EaseAnimator>().Play(0,true);}
	}
	public void CloseScreen(bool ignoreTimescale=true)
	{
		foreach (GameObject obj in screenItems) 
		{
			// With ads removed, items named "remove" or "RemoveAds" are skipped and left as they
			// are.
			if(PlayerPrefs.GetString("removeads")=="open"){
				if( obj.name=="remove"|| obj.name=="RemoveAds"){
					Debug.Log("-----------------已经购买了removeAd  不显示 计费点");
					continue;
				}
			}
			if (obj && obj.GetComponent<EaseAnimator> ())
				obj.GetComponent<EaseAnimator> ().Play (1, ignoreTimescale);
		}
	}

    public void CloseScreen(GameObject it, bool ignoreTimescale = true)
    {
        foreach (GameObject obj in screenItems)
        {
            if (obj == it && obj.GetComponent<EaseAnimator>())
                obj.GetComponent<EaseAnimator>().Play(1, ignoreTimescale);
        }
    }
    public void ClosePlay()
    {
        if (PlayerPrefs.GetString("removeads") == "open" && Application.loadedLevelName == "GameOver")
        {
            // Entries 4 and 5 are hidden only when the list has exactly nine items, the scene is
            // GameOver and ads are removed.
            if (screenItems.Length == 9)
            {
                screenItems[4].SetActive(false);
                screenItems[5].SetActive(false);
            }
        }


    }
}
