/*
 * Shows a jackpot value on a spinning bar, fetching the prize every five to seven seconds and
 * rolling the bar up to it from a random value 5000 to 9999 lower.
 */
using UnityEngine;
using System.Collections;
using RENNETRA.Models.WebApi;
using RENNETRA.Services;

public class BCDXUIJackpot : MonoBehaviour
{
	public BCDXUISpinningBar spinningBar;
	
	private void Start ()
	{
		spinningBar.Init ();
		spinningBar.SetValue (0, false);
		StartCoroutine (PollCheckJackpot ());
	}

	private IEnumerator PollCheckJackpot ()
	{
		while (true) {
			int diffValue = Random.Range (5000, 10000);
			JackpotService.instance.GetMegaPrize ((MegaPrize p) => {
				// Clamped at zero, so a prize smaller than diffValue rolls up from 0.
				int oldValue = Mathf.Max (p.prize - diffValue, 0);
				spinningBar.SetValue (oldValue, false);
				spinningBar.SetValue (p.prize);
			});
			yield return new WaitForSeconds (Random.Range (5, 8));
		}
	}
}
