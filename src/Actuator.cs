using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Actuator : MonoBehaviour {

	[HideInInspector]
	public List<GameObject> levelElements;
	[HideInInspector]
	public float BallLaunchDelay;
    private static Vector3 lastHolePos;
	[HideInInspector]
	public Transform ball;
	[HideInInspector]
	public Transform hole;

    IEnumerator Start()
    {
		ball = Manager.current.ball;
		hole = GameObject.FindGameObjectWithTag("Finish").transform;
        //debug level
        Manager.lastLvl = Manager.currLvlEasy;
        // add elements to remove between levels
		levelElements.Add(hole.gameObject);
        // Start runs as a coroutine, so the ball and hole are found at once but the ball is only
        // marked ready after BallLaunchDelay seconds of scaled time.
        yield return new WaitForSeconds(BallLaunchDelay);
        PlaceBall();
        PlaceHole();
		}



    // places the ball onto the screen
    void PlaceBall()
    {
		Ball.current.isReady = true;
	}

	void PlaceHole()
    {
    }

    // convert image space to world possition for ball
    Vector3 GetPos(Transform obj, int objSpace, int topPadding = 0, int bottomPadding = 0, int leftPadding = 0, int rightPadding = 0)
    {
        // create random x-position for ball
        int x = UnityEngine.Random.Range(0 + leftPadding + objSpace / 2, (int)Helper.screenSize.x - rightPadding - objSpace / 2);

        // create random y-position for ball
        int y = UnityEngine.Random.Range(0 + bottomPadding + objSpace / 2, (int)Helper.screenSize.y - topPadding - objSpace / 2);

        // convert screen pixel -> world position
        Vector2 screen = Helper.ScreenToWorldPos(x, y);

		if(obj == ball)
			SetBallRotation(x,y);
        // return world position of the object
        return new Vector3(screen.x, screen.y, obj.position.z);
		
	}

	/// <summary>
	/// Rotates the ball by a random angle chosen by screen quadrant: left-top 0-90, left-bottom
	/// 90-180, right-bottom 180-270, right-top 270-360.
	/// </summary>
	void SetBallRotation(int x, int y){
		float angle;
		if (x < Helper.screenSize.x / 2) 
			if (y > Helper.screenSize.y / 2)
				angle = UnityEngine.Random.Range (0f, 90f);
			else
				angle = UnityEngine.Random.Range (90f, 180f);
		else
			if (y > Helper.screenSize.y / 2)
				angle = UnityEngine.Random.Range (270f, 360f);
			else
				angle = UnityEngine.Random.Range(180f, 270f);
		ball.Rotate(new Vector3(0,0,angle));
		Ball.current.isReady = true;
	}

}
