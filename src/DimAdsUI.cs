/*
 * MonoBehaviour whose Start and Update contain no code.
 */
using UnityEngine;

public class DimAdsUI : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
}
