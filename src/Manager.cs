/*
 * Keeps one level's play state. Awake picks the playing ball at random and resets the wall count
 * and on-screen flag. Update sets ballEnteredScreen once the ball's position lies strictly inside
 * the main camera's viewport (0 to 1 on both axes). Static fields keep levels and score between
 * scenes, and Save and Load move them to and from PlayerPrefs.
 */
using UnityEngine;

public class Manager : MonoBehaviour {

	public static Manager current;
	public static int currLevel, currLvlEasy, currLvlHard, lastLvl;
	public static int currentLine;
	public static bool ballEnteredScreen;
	public static int score, printedScore;
	static int parties;

	public float ballSpeedEASY;
	public float ballSpeedHARD;
	public int powerupDuration;
	public int availableWalls;
	[HideInInspector]
	public Transform ball;
	[HideInInspector]
	public bool video;

	void Awake ()
	{
		current = this;
		// One of the scene's balls plays; the others switch themselves off in Ball.Start.
		GameObject[] balls = GameObject.FindGameObjectsWithTag ("Player");
		Ball.current = balls [Random.Range (0, balls.Length)].GetComponent<Ball> ();
		ball = Ball.current.transform;
		// With 3 available walls this starts at 2, so it is the walls left minus one; ShouldFlash
		// turns true after the third RemoveLine.
		currentLine = availableWalls - 1;
		ballEnteredScreen = false;
		// The shown score restarts from the saved score each level, and BonusScore raises only the
		// shown value.
		printedScore = score;
	}

	void Update ()
	{
		Vector3 view = Camera.main.WorldToViewportPoint (ball.position);
		if (view.x > 0 && view.x < 1 && view.y > 0 && view.y < 1)
			ballEnteredScreen = true;
	}

	public void RemoveLine ()
	{
		currentLine--;
	}

	public bool ShouldFlash ()
	{
		return currentLine < 0;
	}

	public void BonusScore ()
	{
		printedScore++;
	}

	public static void Save ()
	{
		PlayerPrefs.SetInt ("easy", LevelsPage.HighestEasyLvl);
		PlayerPrefs.SetInt ("hard", LevelsPage.HighestHardLvl);
		PlayerPrefs.SetInt ("score", score);
	}

	public static void Load ()
	{
		currLvlEasy = PlayerPrefs.GetInt ("easy");
		currLvlHard = PlayerPrefs.GetInt ("hard");
		score = PlayerPrefs.GetInt ("score");
		currLevel = LevelDifficulty.easy ? currLvlEasy : currLvlHard;
	}

	public static void ShowAdEveryParties (int n)
	{
		if (PlayerPrefs.GetString ("removeads") == "open")
			return;
		// The count lasts across scenes: with n = 3 the ad pops on the 3rd, 6th and later calls,
		// and never while removeads is "open".
		if (++parties % n == 0)
			UnityHelper.Unity_PopAD ();
	}
}
