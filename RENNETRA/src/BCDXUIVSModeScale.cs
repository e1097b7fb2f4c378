using UnityEngine;

public class BCDXUIVSModeScale : MonoBehaviour
{
	private const float MAX_ANGLE = 110;
	private const int MAX_DIFF = 110;
	public Transform handTrans;

	public void UpdateStatus(RENNETRAPlayerController playerMe, RENNETRAPlayerController playerOpponent)
	{
		int myCoins = 0;
		int opponentCoins = 0;

		if (playerMe != null)
		{
			myCoins = playerMe.GetCoins();
		}

		if (playerOpponent != null)
		{
			opponentCoins = playerOpponent.GetCoins();
		}

		// Tinh diem diem nga cua ta dua vao coins cua nhan vat. Diem top la MAX_DIFF, diem bottom la -MAX_DIFF
		float angle = 0;

		// Equal or missing players (counted as 0 coins) leave the hand upright.
		if (myCoins == opponentCoins)
		{
			angle = 0;
		}
		else
		{
			int diff = Mathf.Clamp(myCoins - opponentCoins, -MAX_DIFF, MAX_DIFF);

			// Tinh phan tram
			angle = -diff / MAX_ANGLE * MAX_ANGLE;
		}

		// Set goc cua angle
		handTrans.localEulerAngles = new Vector3(0, 0, angle);
	}
}
