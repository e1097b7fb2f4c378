/*
 * Player panel for VS mode that reuses the base panel's coin logic but points it at its own
 * diamond label and collection target. Refresh redraws the label and the avatar from the user's
 * coins.
 */
using DG.Tweening;
using UnityEngine;
using RENNETRA.Utilities;

public class BCDXVSModePlayerPanel : RENNETRAPlayerPanel 
{
	[SerializeField]
	private UILabel diamondLabel;
	[SerializeField]
	private Transform collectingDiamondTarget;

	[SerializeField]
	private BCDXUIAvatar avatar;

	public GameObject coinAttractor;

	public override void Init( RENNETRAPlayerController _controller )
	{
		base.Init( _controller );
	}

	public override void Refresh()
	{
		base.Refresh();

		bool isItMe = user.IsItMe;

		// The base class writes through activeCoinsNumber and aims collectibles at
		// activeCollectingDiamondTarget, so both must be set here before any coin update or
		// collection.
		activeCoinsNumber = diamondLabel;
		activeCollectingDiamondTarget = collectingDiamondTarget;
		activeCoinsNumber.text = RENNETRAUtils.GetFormattedMoneyText(user.Coins, false);
		// This keeps the tween origin equal to the shown value, so the next UpdateCoins animates
		// from the label's current number.
		uiCurrentCoin = user.Coins;

		// The avatar object is deactivated before SetAvatar is called.
		avatar.gameObject.SetActive( false );
		avatar.SetAvatar(this, user, false);

	}
}
