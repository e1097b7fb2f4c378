/*
 * Shows time as MM:SS and clamps negative values to zero; minutes are not capped, so 3725 s prints
 * "62:05".
 */
using System;
using UnityEngine;

public class BCDXVSModeWatch : MonoBehaviour
{
	public UILabel label;
	public UISprite background;

	public void UpdateTime(int time)
	{
		if (time < 0) {
			time = 0;
		}

		TimeSpan s = new TimeSpan (0, 0, time);
		label.text = string.Format ("{0:00}:{1:00}", (int)s.TotalMinutes, s.Seconds);
	}
}
