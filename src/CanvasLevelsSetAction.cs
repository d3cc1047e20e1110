/*
 * Shows or hides the levels canvas only when current physical is non-zero. Otherwise it opens the
 * ad tip window.
 */
using UnityEngine;

public class CanvasLevelsSetAction : MonoBehaviour {

	public GameObject CanvasLevels;

	public void SetAction (bool _switch) {
		if (UnityHelper.Instance.getCurrentPhysical () != 0) {
			CanvasLevels.SetActive (_switch);
		} else {
			PlayAdTip.Instances.ShowWinOpen();
			Debug.Log("体力为零时  不能进入");
		}
	}

}
