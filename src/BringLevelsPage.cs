/*
 * MonoBehaviour whose Start and Update contain no code.
 */
using UnityEngine;

public class BringLevelsPage : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
}
