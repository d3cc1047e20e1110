/*
 * Caches the screen size, iPad detection, the count of level scenes and the saved highest easy and
 * hard levels in statics for other scripts, and converts screen pixels to world points.
 */
using UnityEngine;
[ExecuteInEditMode]

public class Helper : MonoBehaviour {
	public static bool isIpad = false;
	public static bool LoadedEasyAtLeastOnce = false;
	public static bool LoadedHardAtLeastOnce = false;
	public static Vector2 screenSize;
	public static int AvailableLvls;
    void Awake()
    {
        screenSize = new Vector2(Screen.width, Screen.height);
        isIpad = SystemInfo.deviceModel.Contains("iPad");
        // Two scenes are not levels. Elsewhere in the code, level n is loaded as scene n + 1.
        AvailableLvls = Application.levelCount - 2;
        LevelsPage.HighestEasyLvl = PlayerPrefs.GetInt("easy");
        LevelsPage.HighestHardLvl = PlayerPrefs.GetInt("hard");
    }
    void Start()
    {
		UnityHelper.Unity_PromoteHT();
    }
    public static Vector2 ScreenToWorldPos(int x,int y)
    {
        Camera cam = Camera.main;
        Vector3 pos=cam.ScreenToWorldPoint(new Vector3(x,y,cam.nearClipPlane));
        return pos;
    }
}
