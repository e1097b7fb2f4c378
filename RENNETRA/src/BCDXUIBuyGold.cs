/*
 * Shows the profile's trial gold in a label and opens the shop's gold tab from its add button. The
 * label is seeded on Awake from the current profile, or shows 0 without one, and is then updated
 * by each profile-update event that succeeds. The static instance is cleared on destroy.
 */
using UnityEngine;
using System;

public class BCDXUIBuyGold : MonoBehaviour 
{
	public GameObject content;
	public UILabel goldLabel;
	public GameObject btnCollectGold;

	public static BCDXUIBuyGold instance;

	#region UNITYENGINE

	void Awake()
	{
		instance = this;
		if( SingletonMono<BCDXHTTPClient>.instance.CurrentProfile != null )
		{
			SetGold( SingletonMono<BCDXHTTPClient>.instance.CurrentProfile.TrialGold );
		}
		else
		{
			SetGold( 0 );
		}

		SingletonMono<BCDXHTTPClient>.instance.eventProfileUpdate.RegisterEventListener( gameObject, ( RENNETRAProfileUpdateArgs args, Exception ex ) =>
			{
				// Failed updates and updates without a profile leave the last shown value in
				// place.
				if( args.Profile != null && ex == null )
					SetGold( args.Profile.TrialGold);
			} );
	}

	void OnDestroy()
	{
		instance = null;
	}

	#endregion

	#region INTERFACE

	public void SetGold( int gold )
	{
		goldLabel.text = RENNETRAUtils.GetFormattedMoneyText( gold, false );
	}

	public void OnBtnAddGoldClick()
	{
		// Unlike the diamond widget's click, this opens the shop directly on the BuyGold tab.
		SingletonMono<RENNETRAShop>.instance.Show( RENNETRAShopTabType.BuyGold );
	}

	#endregion
}
