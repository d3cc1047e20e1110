/*
 * Touch-friendly line drawing. Each press starts a new faint line, and dragging moves its end and
 * narrows it with length. Release fixes the line and adds round end caps, an edge collider, a
 * spark and a short DOTween punch that wobbles the end point. Input is skipped when no lines
 * remain, while paused, or before the ball has entered.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class DrawLinesMobile : MonoBehaviour {
 
    
	public GameObject round;
    public Material material;
 
    LineRenderer line;
	Vector3 mousePos;
    Vector3 startPos;
    Vector3 endPos;
    GameObject curLine;

    public Transform spark;

    void Update()
    {
        // no lines to use OR paused OR not entered
        if (Manager.currentLine < 0 || Time.timeScale == 0f || !Manager.ballEnteredScreen) return;

        if (Input.GetMouseButtonDown(0))
        {
			line = null;
			createLine ();

                mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				mousePos.z = 0;
					
				line.SetPosition(0, mousePos);
				line.SetPosition(1, mousePos);
												
				startPos = mousePos;
		}
		if (Input.GetMouseButtonUp(0))
        {

			if (line != null)
            {
				
				mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				mousePos.z = 0;
					
				line.SetPosition(1, mousePos);
				endPos = mousePos;
				line.material.color = new Color(0f,0.7f,0.63f,1f);
				GameObject startObj = (GameObject) Instantiate(round, startPos, Quaternion.identity);
				GameObject endObj = (GameObject) Instantiate(round, endPos, Quaternion.identity);

				
				StartCoroutine (Spark ());

				addColliderToLine ();


				Vector3 lineVector = endPos - startPos;
				// The punch is 10% of the line vector. A line from (0,0) to (5,0) gives (0.5,0,0),
				// applied negated so the end first moves toward the start.
				Vector3 punch = lineVector - (lineVector * 0.9f);



				Vector3 tweenP = endPos;
				// Locals captured by the tween's closures, so the punch keeps driving this line
				// after line is cleared below.
				LineRenderer tweenedL = line;


				// Runs for 0.6 s with 9 vibrations and elasticity 0.3. Each update moves the end
				// vertex and the end cap together.
				DOTween.Punch(() => tweenP, x => tweenP = x, -punch, 0.6f, 9, 0.3f).OnUpdate(() => {
					tweenedL.SetPosition(1, tweenP);
					endObj.transform.position = tweenP;
				});


				startObj.transform.SetParent(line.transform);
				endObj.transform.SetParent(line.transform);


				// Replaces the tapered drag width with a uniform final width.
				line.SetWidth(0.17f,0.17f);



				line = null;


				if(!LevelDifficulty.easy)
					Manager.current.RemoveLine ();
            }

			
        }
		else if(Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
		{
			if(line!=null)
			{
				mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				mousePos.z = 0;

				line.SetPosition(1, mousePos);

				// The end width shrinks as the line grows, capped at 0.15. A length of 2 gives
				// 0.2, which is cut to 0.15, and a length of 4 gives 0.1. A zero length divides to
				// infinity and is also capped.
				float wid = 0.4f/Vector2.Distance(startPos,mousePos);

				if(wid > 0.15f)
					wid = 0.15f;


				line.SetWidth(0.17f, wid);
			}
		}
		

    }

	void createLine () {

		line = new GameObject("Line").AddComponent<LineRenderer>();
		line.material = material;
		line.SetVertexCount (2);
		line.SetWidth(0.17f, 0.12f);
		line.material.color = new Color(0f,0.7f,0.63f,0.2f);
		line.useWorldSpace = false;

		curLine = line.gameObject;
	}

	void addColliderToLine () {
		EdgeCollider2D col = curLine.AddComponent<EdgeCollider2D>();
		Vector2[] points = new Vector2[]
		{new Vector2(startPos.x, startPos.y), new Vector2(endPos.x, endPos.y)};
		
		col.points = points;
	}

	IEnumerator Spark () {

		spark.gameObject.SetActive(false);

		spark.position = endPos;

		yield return new WaitForEndOfFrame();

		spark.gameObject.SetActive(true);
	}
}
