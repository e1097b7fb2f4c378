using UnityEngine;

/// <summary>
/// The shop's waiting spinner. A blocking wait shows the waiting text; after the timeout (0 = none)
/// the shop stops waiting.
/// </summary>
public class BCDXUIShopStatus : MonoBehaviour
{
	public UILabel message;

	private float timeLeft;

	public void Setup(float timeoutSec, bool isLocal)
	{
		timeLeft = timeoutSec;
		message.text = isLocal ? string.Empty : ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.PAYMENT_WAITING);
	}

	void Update()
	{
		if (timeLeft > 0f && (timeLeft -= Time.deltaTime) <= 0f)
		{
			SingletonMono<RENNETRAShop>.instance.uiController.EnableWaiting(false);
		}
	}
}
