using UnityEngine;

public class EaseAnimator : MonoBehaviour {
	
	public EaseAnimation[] animations;

	// Play animation "i" with or without considering TimeScale
	public void Play(int i, bool ignoreTimescale = true)
	{
		// Index i must be inside the animations array.
		animations[i].Execute(ignoreTimescale);
	}
}
