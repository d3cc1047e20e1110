/*
 * Goal hole. When the player enters, it advances an ad counter, plays win effects, tweens the ball
 * into the centre, then raises and saves the current difficulty's level and loads the next scene.
 * Its collider and scale can also be changed temporarily until Chrono's star value drops back to
 * zero.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Hole : MonoBehaviour {
	public bool next;

	[Range(0,100)] public float collisionMargin;

	float originalRad;
	int Adcount=0;
	void Awake()
	{
		if(next)
		{
			// For example, margin 0 gives radius 1.3, margin 50 gives 0.65 and margin 100 gives 0.
			// originalRad is set only here, so it stays 0 when next is false.
			float newRad=(100-collisionMargin)*0.013f;
			GetComponent<CircleCollider2D>().radius=newRad;
			originalRad=newRad;
		}
		transform.localScale=Vector3.zero;
	}
	void OnTriggerEnter2D(Collider2D other)
	{

		if (other.tag == "Player") 
		{
			Manager.ShowAdEveryParties(5);
			Win();
			OpenAd ();
		}
	}
	void OpenAd()
	{
		if (PlayerPrefs.GetString ("removeads") != "open") {
			
			// This is a persisted counter: every third entry shows an ad and resets the counter to
			// 0. While "removeads" is "open", the counter is held at 0.
			Adcount = PlayerPrefs.GetInt ("AdCount1") + 1;
			PlayerPrefs.SetInt ("AdCount1", Adcount);
			if (PlayerPrefs.GetInt ("AdCount1") == 3) {
				
				UnityHelper.Unity_PopAD ();
				PlayerPrefs.SetInt ("AdCount1", 0);
			}
		} else {
			PlayerPrefs.SetInt ("AdCount1", 0);
		}
	}
	void Win()
	{
		GetComponent<AudioSource>().Play();
		transform.FindChild("spark").gameObject.SetActive(true);
		// A kinematic body keeps physics from fighting the DOMove tween. SetUpdate(true) lets the
		// tween ignore Time.timeScale.
		Ball.current.GetComponent<Rigidbody2D>().collisionDetectionMode=CollisionDetectionMode2D.Discrete;
		Ball.current.GetComponent<Rigidbody2D>().isKinematic=true;

		Ball.current.transform.DOMove(transform.position,0.8f).SetEase(Ease.OutExpo).SetUpdate(true);
		GameObject.FindGameObjectWithTag("Player").GetComponent<EaseAnimator>().Play(0,true);
		GetComponent<EaseAnimator>().Play(1,true);
		GetComponent<CircleCollider2D> ().enabled = false;
		Trail.canTrail = false;
		StartCoroutine(LoadNextLevel());
	}
	public void TemporarySizeEdit(float targetSize,float duration)
	{
		StartCoroutine(_TemporarySizeEdit(targetSize,duration));
	}
	IEnumerator _TemporarySizeEdit(float targetSize,float duration)
	{
		Vector3 original = transform.localScale;

        transform.DOScale(transform.localScale * targetSize, 1f).SetEase(Ease.InOutElastic).SetUpdate(true);
		// The collider scales immediately while the visual scale tweens over one second. Once star
		// reaches zero, both go back, unless Win has already disabled the collider.
		GetComponent<CircleCollider2D> ().radius *= targetSize;
		yield return new WaitForEndOfFrame ();
		while(Chrono.current.star!=0)
			yield return null;
		if (!GetComponent<CircleCollider2D> ().enabled)
			yield break;
		GetComponent<CircleCollider2D> ().radius = originalRad;
		transform.DOScale(original, 1f).SetEase(Ease.InOutElastic).SetUpdate(true);
	}

	IEnumerator LoadNextLevel()
	{
		yield return StartCoroutine (MyCoroutine.WaitForRealSeconds(Ball.current.GetComponent<EaseAnimator>().animations[0].duration));

        if (LevelDifficulty.easy)
        {
            // The difficulty's counter is pre-incremented and currLevel mirrors it, so scene
            // currLevel + 1 below is the following level.
            Manager.currLevel = ++Manager.currLvlEasy;
        }
        else
        {
            Manager.currLevel = ++Manager.currLvlHard;
        }
        if (Manager.currentLine + 1 >= Manager.current.availableWalls - 1)
            Manager.current.BonusScore();
        Manager.score = LevelDifficulty.easy ? Manager.score : Manager.printedScore;

        if (Manager.currLvlEasy > LevelsPage.HighestEasyLvl)
            LevelsPage.HighestEasyLvl = Manager.currLvlEasy;
        if (Manager.currLvlHard > LevelsPage.HighestHardLvl)
            LevelsPage.HighestHardLvl = Manager.currLvlHard;
        Manager.Save();
		yield return new WaitForSeconds(1.9f);

        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel(Manager.currLevel+1);
    }
}
