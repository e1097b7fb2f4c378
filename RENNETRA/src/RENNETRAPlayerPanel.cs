/*
 * Base player panel that shows a player's coins, cycles their gun and serves as the target for
 * collected items. Init caches the gun config, the "guneffects" pool and the switch-gun effect
 * prefab. Refresh binds the controller's current user and enables the root. Subclasses must set
 * activeCoinsNumber and activeCollectingDiamondTarget, because coin display and collection go
 * through them. UpdateCoins animates uiCurrentCoin toward a new total, and OnReachTarget plays a
 * punch on the collection target.
 */
using RENNETRA.Utilities;
using DG.Tweening;
using UnityEngine;
using PathologicalGames;
using System;

public class RENNETRAPlayerPanel : ComplexMonobehaviour, IBCDXCollectibleTarget
{

	[SerializeField]
	protected GameObject	rootContainer;

	protected int	positionId;

	protected RENNETRAPlayerController		playerController;

	/// <summary>
	/// This is the number currently on screen, which can differ from the user's real total while a
	/// tween runs.
	/// </summary>
	[NonSerialized]
	public int uiCurrentCoin;

	protected RENNETRAConfigGunRecord[]	listGuns;

	protected SpawnPool gunEffectPool;

	protected GameObject effSwitchGunPrefab;

	protected Tweener updateCoinTween;
	protected Tweener coinOverTween;

	protected UILabel activeCoinsNumber;
	protected Transform activeCollectingDiamondTarget;

	protected RENNETRAUser user;

	public int PositionId { get { return positionId; } set { positionId = value; } }

	public RENNETRAPlayerController PlayerController { get { return playerController; } set { playerController = value; } }

	public virtual void Init( RENNETRAPlayerController _controller )
	{
		playerController = _controller;

		// The gun records are copied into an array once here, and gun cycling indexes into that
		// array.
		listGuns = RENNETRAConfigManager.configGun.Records.ToArray();

		gunEffectPool = PoolManager.Pools["guneffects"];
		effSwitchGunPrefab = Resources.Load("RENNETRA/Effect/id_eff_switch_gun", typeof(GameObject)) as GameObject;
	}

	public virtual void SetEnable( bool enable )
	{
		rootContainer.SetActive( enable );
	}

	/// <summary>
	/// With no user, this returns before stopping tweens or enabling the root, so the panel keeps
	/// its previous state.
	/// </summary>
	public virtual void Refresh()
	{
		user = playerController.User;
		if ( user == null ) return;

		StopAllTweens();
		SetEnable( true );
	}

	protected virtual void OnClick()
	{
		switch( UICamera.selectedObject.name )
		{
		case "DecBtn":
			SelectPrevGun();
			break;
		case "IncBtn":
			SelectNextGun();
			break;
		}
	}

	/// <summary>
	/// Finds the current gun, then steps forward with wrap-around and skips ids above 100. Example:
	/// with ids [1, 2, 101] and current gun 2, index 2 (id 101) is skipped and the search wraps to
	/// id 1. If the current gun is not in the list, nothing changes.
	/// </summary>
	protected virtual void SelectNextGun()
	{
		for ( int i = 0; i < listGuns.Length; i++ )
		{
			if ( listGuns[i].id == playerController.CurrentGun.id )
			{
				do
				{
					++i;
					if ( i >= listGuns.Length )
						i = 0;
				}
				while ( listGuns[i].id > 100 );
				playerController.SetCurrentGun( listGuns[i].id );
				break;
			}
		}
	}

	/// <summary>
	/// This mirrors SelectNextGun but steps backward, wrapping from index 0 to the last record.
	/// </summary>
	protected virtual void SelectPrevGun()
	{
		for ( int i = 0; i < listGuns.Length; i++ )
		{
			if ( listGuns[i].id == playerController.CurrentGun.id )
			{
				do
				{
					--i;
					if ( i < 0 )
						i = listGuns.Length - 1;
				}
				while ( listGuns[i].id > 100 );
				playerController.SetCurrentGun( listGuns[i].id );
				break;
			}
		}
	}

	public void SpawnSwitchGunEffect()
	{
		gunEffectPool.Spawn( effSwitchGunPrefab.transform ).gameObject.GetComponent<RENNETRAEffect_SwitchGun>().Setup( this );
	}

	public void DespawnSwitchGunEffect( Transform eff )
	{
		gunEffectPool.Despawn( eff );
	}

	/// <summary>
	/// Only the coin tween is stopped here; a running punch on the target is left to finish.
	/// </summary>
	public void StopAllTweens()
	{
		if ( updateCoinTween != null )
		{
			updateCoinTween.Kill();
			updateCoinTween = null;
		}
	}

	public void UpdateCoins( int coins )
	{
		// The previous tween is killed first, so two tweens never write uiCurrentCoin at once.
		if ( updateCoinTween != null )
		{
			updateCoinTween.Kill();
			updateCoinTween = null;
		}
		// Counts linearly from the shown value to the target over one second and redraws on each
		// step. Example: going from 100 to 400, the label reads about 250 halfway through.
		updateCoinTween = DOTween.To( () => uiCurrentCoin, v => 
			{
				uiCurrentCoin = v;
				SetCoins( uiCurrentCoin );
			}, coins, 1f )
			.SetEase( Ease.Linear )
			.OnComplete( () =>
			{
				updateCoinTween = null;
			} );

	}

	protected virtual void SetCoins( int coins )
	{
		// Panels that never set a label update only uiCurrentCoin.
		if ( activeCoinsNumber != null )
		{
			activeCoinsNumber.text = RENNETRAUtils.GetFormattedMoneyText( coins, false );
		}
	}

	public Vector3 GetTargetPos( string type)
	{
		// The type argument is ignored, so every collectible flies to the same target.
		return activeCollectingDiamondTarget.position;
	}

	public void OnReachTarget( string type )
	{
		if ( coinOverTween != null )
		{
			coinOverTween.Kill();
			coinOverTween = null;
		}

		// Scale is reset before the new punch so that an interrupted punch doesn't leave the
		// target resized.
		activeCollectingDiamondTarget.transform.localScale = Vector3.one;

		// Punches by one unit per axis for 0.2 seconds with vibrato 10, then clears the field so
		// the next hit starts fresh.
		coinOverTween = DOTween.Punch( () => activeCollectingDiamondTarget.transform.localScale, s =>
			{
				activeCollectingDiamondTarget.transform.localScale = s;
			} , Vector3.one, 0.2f, 10 )
		.OnComplete( () =>
			{
				coinOverTween = null;
			} );
	}

	public virtual void UpdateBet( int bet )
	{

	}

	public virtual void NotifyOutOfDiamond()
	{
	}

}
