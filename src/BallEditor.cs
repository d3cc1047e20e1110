/*
 * Also runs in the editor. Only on iPad, and only for the left or right zones, it moves the object
 * along its local up by an amount taken from its z rotation.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BallEditor : MonoBehaviour {

	public enum Zone{
		top,
		bottom,
		left,
		right
	}
	public Zone zone;
	public float angle;
	public float A;
	public float B;
	public float C;
	
	void Start () {
		AdaptToScreen ();
	}
	
	void AdaptToScreen () {

		if(!Helper.isIpad || zone == Zone.top || zone == Zone.bottom)
			return;

		angle = transform.rotation.eulerAngles.z - 180;
		B = 1.64f;
		B = zone == Zone.left ? -B : B;
		A = B / Mathf.Tan ((Mathf.PI / 180f) * angle);
		// B is a fixed sideways offset whose sign depends on the zone, and C = B / sin(angle). For
		// example, B 1.64 with angle 30° gives a move of 3.28.
		C = B / Mathf.Sin ((Mathf.PI / 180f) * angle);
		transform.Translate (Vector3.up * C);

	}

	bool ValueIsBetween(float x, float min, float max)
	{
		return x>=min && x<=max;
	}
}
