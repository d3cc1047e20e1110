/*
 * Disables this object on easy difficulty; on hard it stays active.
 */
using UnityEngine;

public class Easy : MonoBehaviour {

    void Awake ()
	{
        gameObject.SetActive(!LevelDifficulty.easy);
    }
}
