/*
 * Makes this object's Button interactable after delay seconds of scaled game time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ButtonEnabler : MonoBehaviour {

	public float delay;

	IEnumerator Start()
    {
        yield return new WaitForSeconds(delay);
        GetComponent<Button>().interactable = true;
    }
}
