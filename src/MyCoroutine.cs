using UnityEngine;
using System.Collections;

public static class MyCoroutine {

	// Waits in real time, so it ends while Time.timeScale is 0.
	public static IEnumerator WaitForRealSeconds (float time)
	{
		float end = Time.realtimeSinceStartup + time;
		while (Time.realtimeSinceStartup < end)
			yield return null;
	}
}
