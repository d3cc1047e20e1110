using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FlashRed : MonoBehaviour {

	bool done = false;
	// Use this for initialization
	void Start () {
		// Hides the image almost at once, so it starts invisible.
		GetComponent<Image> ().CrossFadeAlpha (0f, 0.01f, false);
	}
	
	// Update is called once per frame
	void Update () {

		if (Manager.current.ShouldFlash ()) 
		{
			// done makes the flash start once per flashing period, not every frame.
			if(!done)
			{
				done=true;
				StartCoroutine("FadeBackAndForth");
			}
		} 
		else 
		{
			if(done)
			{
				done=false;
				StopCoroutine("FadeBackAndForth");
				GetComponent<Image> ().CrossFadeAlpha (0f, 0.01f, false);
			}

		
		}
	
	}
    /// <summary>
    /// Loops until stopped by name, one second fading in and one fading out. The string in
    /// StopCoroutine must match this method name.
    /// </summary>
    IEnumerator FadeBackAndForth()
    {
        float seconds = 1f;

        while (true)
        {
            //Fade in
            GetComponent<Image>().CrossFadeAlpha(1f, seconds, false);

            //wait for it to finish before fading out
            yield return new WaitForSeconds(seconds);

            //Fade out
            GetComponent<Image>().CrossFadeAlpha(0f, seconds, false);

            //wait for it to finish before looping
            yield return new WaitForSeconds(seconds);
        }

    }
}
