/*
 * Toggles a ranking tab: SetState shows either its on or its off child, SetEnable enables or
 * disables the whole tab through UIHelper, and dataIndex identifies its ranking type.
 */
using UnityEngine;
using RENNETRA.Utilities;
using DG.Tweening;

public class BCDXUIRankingTab : MonoBehaviour
{
	public UISprite icon;
	public GameObject tabOn;
	public GameObject tabOff;
	public int dataIndex;

	public void SetEnable (bool enable)
	{
		if (enable) {
			UIHelper.EnableWidget (gameObject);
		} else {
			UIHelper.DisableWidget (gameObject);
		}
	}

	public void SetState (bool active)
	{
		if (active) {
			UIHelper.EnableWidget (tabOn);
			UIHelper.DisableWidget (tabOff);
		} else {
			UIHelper.DisableWidget (tabOn);
			UIHelper.EnableWidget (tabOff);
        }
    }
}
