/*
 * Maps the game client's network health to a three-level connection icon each frame. The sprite
 * changes only when the level changes, and the icon's alpha flickers while the level is weak.
 */
using UnityEngine;
using System.Collections;
using RENNETRA.Utilities;

public class BCDXUINetworkStatus : MonoBehaviour
{
	private enum Status
	{
		None,
		Weak,
		Medium,
		Strong
	}

	public UISprite icon;
	private RENNETRAGameClient client;
	/// <summary>
	/// GetStatus never returns None, so the first Update with a client always sets the icon.
	/// </summary>
	private Status currentStatus = Status.None;
	
	private void Awake ()
	{
		icon.gameObject.SetActive (true);
	}
	
	private void Start ()
	{
		client = RENNETRAGameClient.instance;
	}

	private void Update ()
	{
		if (client == null) {
			return;
		}

		Status newStatus = GetStatus (client.NetworkHealth);
		if (currentStatus != newStatus) {
			currentStatus = newStatus;
			UpdateGUI ();
		}
	}

	private void UpdateGUI ()
	{
		switch (currentStatus) {
			case Status.Weak:
				icon.spriteName = "iconConnectionBad";
				break;
			case Status.Medium:
				icon.spriteName = "iconConnectionMedium";
				break;
			case Status.Strong:
				icon.spriteName = "iconConnectionGood";
				break;

		}
		
		// Stops any running flicker and restores full alpha before the new level shows.
		StopAllCoroutines ();
		icon.alpha = 1;
		if (currentStatus == Status.Weak) {
			StartCoroutine (Flick ());
		}
	}

	/// <summary>
	/// Each loop steps the alpha through 0.7, 0.5, 0.2, 0.5, 0.7 and back to 1, one step every 0.1
	/// seconds, so a cycle lasts 0.6 seconds.
	/// </summary>
	private IEnumerator Flick ()
	{
		while (true) {
			yield return new WaitForSeconds (0.1f);
			icon.alpha = 0.7f;
			yield return new WaitForSeconds (0.1f);
			icon.alpha = 0.5f;
			yield return new WaitForSeconds (0.1f);
			icon.alpha = 0.2f;
			yield return new WaitForSeconds (0.1f);
			icon.alpha = 0.5f;
			yield return new WaitForSeconds (0.1f);
			icon.alpha = 0.7f;
			yield return new WaitForSeconds (0.1f);
			icon.alpha = 1;
		}
	}

	/// <summary>
	/// Below 0.4 is weak, 0.4 through 0.7 inclusive is medium, and anything higher is strong; for
	/// example 0.7 gives Medium and 0.71 gives Strong.
	/// </summary>
	private Status GetStatus (float health)
	{
		if (health < 0.4f) {
			return Status.Weak;
		}
		if (health >= 0.4f && health <= 0.7f) {
			return Status.Medium;
		}
		return Status.Strong;
	}
}
