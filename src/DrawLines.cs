/*
 * Draws one straight wall per mouse stroke. Pressing starts a faint line at the pointer, dragging
 * moves its far end, and releasing fixes it, makes it opaque, adds an edge collider and flashes a
 * spark. Input is ignored when no lines remain, while paused, or before the ball has entered the
 * screen.
 */
using UnityEngine;
using System.Collections;

public class DrawLines : MonoBehaviour {
 
    LineRenderer line;
	Vector3 mousePos;
    Vector3 startPos;
    Vector3 endPos;
    public Material material;
    GameObject curLine;
 
    
    public Transform spark;

    void Update()
    {
        // no lines to use OR paused OR not entered
        if (Manager.currentLine < 0 || Time.timeScale == 0f || !Manager.ballEnteredScreen) return;

        if (Input.GetMouseButtonDown(0))
        {


            if (line == null)
            {
				createLine ();

				mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				// The converted point carries the camera's z, so it is flattened onto the drawing
				// plane.
				mousePos.z = 0;

				line.SetPosition(0, mousePos);
				line.SetPosition(1, mousePos);
												
				startPos = mousePos;
			}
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
				addColliderToLine ();
						
				// Clearing line ends the stroke, so later drags leave it alone and the next press
				// can start a new one.
				line = null;
			}
        }
		else if(Input.GetMouseButton(0))
		{
			if(line != null)
			{
				mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				mousePos.z = 0;

				line.SetPosition(1, mousePos);
			}
		}
    }

	void createLine () {

		line = new GameObject("Line").AddComponent<LineRenderer>();
		line.material = material;
		line.SetVertexCount (2);
		line.SetWidth(0.12f, 0.12f);
		line.material.color = new Color(0f,0.7f,0.63f,0.2f);
		// The new GameObject sits at the origin, so local vertex positions still match the world
		// points.
		line.useWorldSpace = false;

		curLine = line.gameObject;
	}

	void addColliderToLine () {

		StartCoroutine (Spark ());
		
		// Outside easy difficulty, each finished line uses up one line from Manager.
		if(!LevelDifficulty.easy)
			Manager.current.RemoveLine ();
		
		EdgeCollider2D col = curLine.AddComponent<EdgeCollider2D>();
		Vector2[] points = new Vector2[]
		{new Vector2(startPos.x, startPos.y), new Vector2(endPos.x, endPos.y)};
		col.points = points;

	}

	IEnumerator Spark () {

		spark.gameObject.SetActive(false);

		spark.position = mousePos;

		yield return new WaitForEndOfFrame();

		spark.gameObject.SetActive(true);
	}
}
