using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Chrono : MonoBehaviour {

    /// <summary>
    /// Instance of this object.
    /// </summary>
    public static Chrono current;

    /// <summary>
    /// Text object storing the timer of the different powerups.
    /// </summary>
    public Text[] timers;

    /// <summary>
    /// Indicate if the Star Timer is running.
    /// </summary>
    public int star;

    /// <summary>
    /// Indicate if the Lightning Timer is running.
    /// </summary>
    public int lightning;
    
    // Awake this object.
    void Awake () {
        // Update current instance.
        current = this;

        // Reset timers.
        star = lightning = 0;
	}

    /// <summary>
    /// Increments the selected timer duration.
    /// </summary>
    /// <param name="timer">Type of time that will be incremented.</param>
    public void UpdateChrono(int timer)
    {
        // Ease in if this is a new timer.
        if (TimerIsInactive())
            EaseIn();

        // Update selected timer.
        if (timer == 0)
        {
            star += Manager.current.powerupDuration;
            // The coroutine is restarted by name so only one countdown runs per timer. Stopping by
            // string only works because it was started by string.
            StopCoroutine("StartStarTimer");
            StartCoroutine("StartStarTimer");
        }
        else
        {
            lightning += Manager.current.powerupDuration;
            StopCoroutine("StartlightningTimer");
            StartCoroutine("StartlightningTimer");
        }
    }

    /// <summary>
    /// Starts the Star Timer.
    /// </summary>
    IEnumerator StartStarTimer()
    {
 
		// while dur is running
        while (star > 0)
        {
            timers[0].text = string.Format("{0}:{1:00}", star / 60, star % 60);
            // This is a scaled wait, so the countdown halts while timeScale is 0.
            yield return new WaitForSeconds(1f);
            star--;
        }

        // Timer is inactive
        timers[0].text = "0:00";
        
        // Eases out only when the other timer has also reached 0.
        if (lightning == 0)
            EaseOut();
    }

    /// <summary>
    /// Starts the Lightning Timer.
    /// </summary>
    IEnumerator StartlightningTimer()
    {
 
		// while dur is running
        while (lightning > 0)
        {
            // Same m:ss display and scaled one-second wait as the star timer.
            timers[1].text = string.Format("{0}:{1:00}", lightning / 60, lightning % 60);
            yield return new WaitForSeconds(1f);
            lightning--;
        }

        // Timer is inactive
        timers[1].text = "0:00";

        // ease out
        if (star == 0)
            EaseOut();
    }

    /// <summary>
    /// Score labels go out while this panel comes in; animations 0 and 1 are the enter pair.
    /// </summary>
    void EaseIn()
    {
        // Ease Out both score labels
        Scoring.current.EaseOut();
        
        // Ease In this object.
        GetComponent<EaseAnimator>().Play(0);
        GetComponent<EaseAnimator>().Play(1);
    }

    /// <summary>
    /// Animations 2 and 3 are the exit pair; the score labels come back.
    /// </summary>
    void EaseOut()
    {
        // Ease In both score labels
        Scoring.current.EaseIn();

        //Ease Out this object.
        GetComponent<EaseAnimator>().Play(2);
        GetComponent<EaseAnimator>().Play(3);
    }

    public bool TimerIsInactive()
    {
        return lightning == 0 && star == 0;
    }
}
