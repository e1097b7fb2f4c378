/*
 * Flashes a notification sprite; when confirmed, it stops the flashing and asks RENNETRABetInviter
 * to show the invitation.
 */
using UnityEngine;

public class BCDXUIBetInviterNotification : MonoBehaviour
{
	public RENNETRAEffect_SpriteFlick flicker;

	private void Awake()
	{
		flicker.gameObject.SetActive (false);
	}

	public void Flick()
	{
		// Stopping first means a repeated call restarts the flick.
		StopFlickering ();
		flicker.gameObject.SetActive (true);
		flicker.Flick ();
	}

	public void StopFlickering()
	{
		flicker.Stop ();
		flicker.gameObject.SetActive (false);
	}

	public void OnConfirmClick()
	{
		StopFlickering ();
		RENNETRABetInviter.instance.ShowInvitation ();
	}
}
