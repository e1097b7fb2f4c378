/*
 * One day's tile in a daily gift list: it dims or restores itself through UIHelper, highlights the
 * current day, shows a collected check mark and displays the gold amount.
 */
using UnityEngine;

public class UIDailyGiftItem : MonoBehaviour {
	public UISprite dayLabelBg;
	public UISprite checker;
	public UILabel gold;
	
	public void Enable(bool enable) {
		if (enable)
			UIHelper.EnableWidget(gameObject, 1f);
		else
			UIHelper.DisableWidget(gameObject, 0.5f);
	}
	
	public void SetCurrent(bool current) {
		dayLabelBg.enabled = current;
	}
	
	public void SetCollected(bool collected) {
		checker.enabled = collected;
	}
	
	public void SetGold(int _gold) {
		gold.text = _gold.ToString();
	}
}
