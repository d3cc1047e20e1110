/*
 * Plays one DOTween animation on this object toward to after delay seconds. It can be a local
 * move, an anchored position, a z rotation, a scale, a UI scale or a CanvasGroup fade. Execute by
 * default waits in real time and updates the tween independently of timeScale, so it runs while
 * paused. Two static flags shared by every instance gate backward playback, and each Start resets
 * the one for its kind, menu or not.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class EaseAnimation : MonoBehaviour {

	public enum AnimType{
		Rotation,
		Position,
		Scale,
		Anchor,
		fade,
		UIscale
	}

	public AnimType animType;
	public Ease easeType;
	public bool playOnStart;
	public float delay;
	public float duration;
	public Vector3 to;
	public bool isMenu;


	Vector3 originalRot;
	Vector3 originalPos;

	/// <summary>
	/// Tween from the most recent Execute, kept for backward playback. It stays null until the
	/// delay has passed and a tween was created.
	/// </summary>
	Tween myTween;



	public static bool ReadyToBackward;
	public static bool MenuReadyToBackward;

	
	void Start () {

		if(!isMenu){
			ReadyToBackward = false;
		}
		else
		{
			MenuReadyToBackward = false;
		}
		originalPos = transform.position;
		// The start rotation is stored so a Rotation animation changes only z.
		originalRot = transform.rotation.eulerAngles;

		if(playOnStart)
			Execute ();
	}

	public void Execute (bool ignoreTimescale = true) {
		
		StartCoroutine (EnumExecute (ignoreTimescale));
	}

	IEnumerator EnumExecute (bool ignoreTimescale) {
		
		if(ignoreTimescale)
			yield return StartCoroutine(MyCoroutine.WaitForRealSeconds (delay));
		else
			yield return new WaitForSeconds(delay);

		switch(animType)
		{
		case AnimType.Position:
			// SetAutoKill(false) keeps the tween alive after finishing so it can be played
			// backwards; SetUpdate(ignoreTimescale) lets it run while timeScale is 0.
			myTween = transform.DOLocalMove(to, duration).SetEase(easeType).OnComplete(OnAnimationComplete).SetAutoKill(false).SetUpdate(ignoreTimescale);
			break;

		case AnimType.Anchor:
			myTween = GetComponent<RectTransform>().DOAnchorPos (to, duration).SetEase(easeType).OnComplete(OnAnimationComplete).SetAutoKill(false).SetUpdate(ignoreTimescale);
			break;
			
		case AnimType.Rotation:
			// Only to.z is used; x and y keep the values captured at Start.
			myTween = transform.DOLocalRotate(new Vector3(originalRot.x, originalRot.y, to.z), duration, RotateMode.Fast).SetEase(easeType).OnComplete(OnAnimationComplete).SetAutoKill(false).SetUpdate(ignoreTimescale);
			break;
					
		case AnimType.Scale:
			myTween = transform.DOScale(to, duration).SetEase(easeType).OnComplete(OnAnimationComplete).SetAutoKill(false).SetUpdate(ignoreTimescale);
			break;

		case AnimType.UIscale:
			myTween = GetComponent<RectTransform>().DOScale(to, duration).SetEase(easeType).OnComplete(OnAnimationComplete).SetAutoKill(false).SetUpdate(ignoreTimescale);
			break;

		case AnimType.fade:
			// Only to.x is used, as the target alpha.
			myTween = GetComponent<CanvasGroup>().DOFade(to.x, duration).SetEase(easeType).OnComplete(OnAnimationComplete).SetAutoKill(false).SetUpdate(ignoreTimescale);
			break;
		}
	}
	void OnAnimationComplete()
	{
	}

	IEnumerator EnumPlayBackwards()
	{
		// Polls each frame until ReadyToBackward is true, then reverses the last tween.
		while(!ReadyToBackward){
			yield return null;}

		myTween.PlayBackwards();
	}
	IEnumerator EnumMenuPlayBackwards()
	{
		while(!MenuReadyToBackward){
			yield return null;
		}
		// Same as above, but gated by MenuReadyToBackward for menu animations.
		myTween.PlayBackwards();
	}
	
}
