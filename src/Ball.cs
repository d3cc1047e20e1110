/*
 * Launches the ball along its negative up axis once isReady is set, then lets other code rescale
 * its speed while keeping its direction. expectedMagnitude holds the wanted speed and
 * startingMagnitude the baseline it returns to. Collision sounds play only after launch enables
 * Trail.canTrail.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ball : MonoBehaviour {

	[HideInInspector]
	public float ballVelocity;

	[HideInInspector]
	public float startingMagnitude;
	[HideInInspector]
	public float expectedMagnitude;

	public bool isReady = false;

	public static Ball current;

	void Awake ()
	{
		Trail.canTrail = false;
	}
	IEnumerator Start ()
	{
        ballVelocity = LevelDifficulty.easy ? Manager.current.ballSpeedEASY : Manager.current.ballSpeedHARD;

        if (this != current)
        {
            gameObject.SetActive(false);
        }
        while (!isReady)
			yield return new WaitForEndOfFrame ();
		GetComponent<Rigidbody2D> ().AddForce (-ballVelocity * transform.up);
		Trail.canTrail = true;
		// Both are set only after launch, so a speed edit made earlier scales from zero.
		startingMagnitude = expectedMagnitude = ballVelocity * 0.02f;
	}
	void OnCollisionEnter2D (Collision2D collision)
	{
		if (Trail.canTrail)
		{	
			GetComponent<AudioSource> ().Play ();

		}
	}
	public void TemporarySpeedEdit (float targetSpeed, float duration)
	{
		StartCoroutine (_TemporarySpeedEdit (targetSpeed, duration));
	}
	IEnumerator _TemporarySpeedEdit (float targetSpeed, float duration = 0)
	{
		// Example: a baseline of 0.2 and a targetSpeed of 1.5 give 0.3, applied as the new
		// velocity length.
		expectedMagnitude = startingMagnitude * targetSpeed;
		GetComponent<Rigidbody2D> ().velocity = expectedMagnitude * GetComponent<Rigidbody2D> ().velocity.normalized;
		yield return new WaitForEndOfFrame ();
		
		// The baseline is restored once Chrono.current.lightning is back to zero, checked every
		// frame.
		while (Chrono.current.lightning != 0)
		{
			yield return null;
		}
		expectedMagnitude = startingMagnitude;				
		GetComponent<Rigidbody2D> ().velocity = expectedMagnitude * GetComponent<Rigidbody2D> ().velocity.normalized;
	}

	public void Propulse ()
	{
		StartCoroutine (_Propulse ());
	}
	IEnumerator _Propulse ()
	{
		// At the end it restores expectedMagnitude, so a speed edit made during the burst sets the
		// final speed.
		GetComponent<Rigidbody2D> ().velocity = 1.7f * expectedMagnitude * GetComponent<Rigidbody2D> ().velocity.normalized;
		yield return new WaitForSeconds (0.6f);
		GetComponent<Rigidbody2D> ().velocity = expectedMagnitude * GetComponent<Rigidbody2D> ().velocity.normalized;
	}
}
