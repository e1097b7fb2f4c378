using System;
using Sfs2X.Entities;

/// <summary>
/// A player on the game server: the SmartFox user and its variables (pos seat, wpn gun, bet bet
/// rate, coin balance, name display name). Update raises onPropertyChangedEvent once for each
/// variable that changed.
/// </summary>
public class RENNETRAUser
{
	public enum ChangedProperty
	{
		Weapon,
		Coin,
		BetRate,
		Position,
		DisplayName
	}

	public const string VAR_POSITION = "pos";
	public const string VAR_WEAPON = "wpn";
	public const string VAR_BET_RATE = "bet";
	public const string VAR_COINS = "coin";
	public const string VAR_DISPLAY_NAME = "name";

	public event Action<ChangedProperty, RENNETRAUser> onPropertyChangedEvent;

	public int Id { get; private set; }
	public bool IsItMe { get; private set; }
	public int Position { get; private set; }
	public int Weapon { get; private set; }
	public int BetRate { get; private set; }
	public int Coins { get; private set; }
	public string DisplayName { get; private set; }

	/// <summary>
	/// Null when there is no user (a failed login).
	/// </summary>
	public static RENNETRAUser FromSFSUser(User user, Action<ChangedProperty, RENNETRAUser> onChanged)
	{
		if (user == null)
		{
			return null;
		}
		RENNETRAUser result = new RENNETRAUser() { Id = user.Id, IsItMe = user.IsItMe, Position = -1 };
		result.Update(user);
		result.onPropertyChangedEvent += onChanged;
		return result;
	}

	public void Update(User user)
	{
		int position = IntOf(user, VAR_POSITION, Position);
		int weapon = IntOf(user, VAR_WEAPON, Weapon);
		int betRate = IntOf(user, VAR_BET_RATE, BetRate);
		int coins = IntOf(user, VAR_COINS, Coins);
		string displayName = user.ContainsVariable(VAR_DISPLAY_NAME) ? user.GetVariable(VAR_DISPLAY_NAME).GetStringValue() : DisplayName;

		if (position != Position) { Position = position; Raise(ChangedProperty.Position); }
		if (weapon != Weapon) { Weapon = weapon; Raise(ChangedProperty.Weapon); }
		if (betRate != BetRate) { BetRate = betRate; Raise(ChangedProperty.BetRate); }
		if (coins != Coins) { Coins = coins; Raise(ChangedProperty.Coin); }
		if (displayName != DisplayName) { DisplayName = displayName; Raise(ChangedProperty.DisplayName); }
	}

	private static int IntOf(User user, string name, int current)
	{
		return user.ContainsVariable(name) ? user.GetVariable(name).GetIntValue() : current;
	}

	private void Raise(ChangedProperty property)
	{
		if (onPropertyChangedEvent != null)
		{
			onPropertyChangedEvent(property, this);
		}
	}
}
