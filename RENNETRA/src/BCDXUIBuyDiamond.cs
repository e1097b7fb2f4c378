/*
 * Shows the current profile's diamond count in a label and opens the shop when clicked. The label
 * is seeded from the HTTP client's profile on Awake, or shows 0 if there is no profile yet, and is
 * then refreshed by profile-update events. The static instance points at this component until it
 * is destroyed.
 */
using UnityEngine;
using System;

public class BCDXUIBuyDiamond : MonoBehaviour 
{
	public GameObject content;
	public UILabel diamondLabel;

	public static BCDXUIBuyDiamond instance;

	#region UNITYENGINE

	void Awake()
	{
		instance = this;
		if( SingletonMono<BCDXHTTPClient>.instance.CurrentProfile != null )
		{
			SetDiamond( SingletonMono<BCDXHTTPClient>.instance.CurrentProfile.Diamond );
		}
		else
		{
			SetDiamond( 0 );
		}

		// The listener is tied to this gameObject, and it only redraws when the update brings a
		// profile and no exception.
		SingletonMono<BCDXHTTPClient>.instance.eventProfileUpdate.RegisterEventListener( gameObject, ( RENNETRAProfileUpdateArgs args, Exception ex ) =>
			{
				if( args.Profile != null && ex == null )
					SetDiamond( args.Profile.Diamond );
			} );
	}

	void OnDestroy()
	{
		instance = null;
	}

	#endregion

	#region INTERFACE

	public void OnClick()
	{
		SingletonMono<RENNETRAShop>.instance.Show();
	}

	public void SetDiamond( int diamond )
	{
		diamondLabel.text = RENNETRAUtils.GetFormattedMoneyText( diamond, false );
	}

	#endregion
}
