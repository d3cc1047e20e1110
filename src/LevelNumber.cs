/*
 * Shows the level as two digits: currLevel on GameOver, otherwise scene index minus one (scene 6
 * shows "05").
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelNumber : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        var level = Application.loadedLevelName == "GameOver" ? Manager.currLevel : Application.loadedLevel - 1;
        GetComponent<TMPro.TextMeshProUGUI>().text = level.ToString("00");
	}
}
