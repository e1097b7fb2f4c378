using UnityEngine;

/// <summary>
/// Seat panel of free and trial play: the seat's name, coins and bet rate. My own seat has the gun
/// buttons (DecBtn/IncBtn), the bet buttons (BetDecBtn/BetIncBtn) and the out-of-coins notice; an
/// empty seat offers BtnSitHere to move there.
/// </summary>
public class RENNETRAFreeModePlayerPanel : RENNETRAPlayerPanel
{
	private UILabel nameLabel;
	private UILabel betLabel;
	private GameObject myButtons;
	private GameObject btnSitHere;
	private RENNETRAEffect_OutOfDiamond outOfDiamond;

	public override void Init()
	{
		Transform root = rootContainer.transform;
		nameLabel = root.Find("@Name").GetComponent<UILabel>();
		activeCoinsNumber = root.Find("@Coins").GetComponent<UILabel>();
		betLabel = root.Find("@Bet").GetComponent<UILabel>();
		activeCollectingDiamondTarget = root.Find("@DiamondTarget");
		myButtons = root.Find("@MyButtons").gameObject;
		outOfDiamond = root.Find("@OutOfDiamond").GetComponent<RENNETRAEffect_OutOfDiamond>();
		outOfDiamond.gameObject.SetActive(false);
		btnSitHere = transform.Find("BtnSitHere").gameObject;
	}

	public override void SetEnable(bool enable)
	{
		base.SetEnable(enable);
		btnSitHere.SetActive(!enable);
	}

	public override void Refresh()
	{
		base.Refresh();
		if (user == null)
		{
			return;
		}
		nameLabel.text = user.DisplayName;
		uiCurrentCoin = user.Coins;
		SetCoins(user.Coins);
		UpdateBet(user.BetRate);
		myButtons.SetActive(user.IsItMe);
		HideOutOfDiamond();
	}

	public override void UpdateBet(int bet)
	{
		betLabel.text = "x" + bet;
	}

	/// <summary>
	/// Shown for two seconds after the last refused shot (out of gold in trial play).
	/// </summary>
	public override void NotifyOutOfDiamond()
	{
		bool trial = SingletonMono<RENNETRASystem>.instance.CurrentGameMode == RENNETRAGameMode.Trial;
		outOfDiamond.label.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(trial ? RENNETRAStringConst.OUT_OF_GOLD : RENNETRAStringConst.OUT_OF_DIAMOND);
		outOfDiamond.gameObject.SetActive(true);
		CancelInvoke("HideOutOfDiamond");
		Invoke("HideOutOfDiamond", 2f);
	}

	private void HideOutOfDiamond()
	{
		outOfDiamond.gameObject.SetActive(false);
	}

	protected override void OnClick()
	{
		switch (UICamera.selectedObject.name)
		{
		case "BetDecBtn":
			StepBet(-1);
			break;
		case "BetIncBtn":
			StepBet(1);
			break;
		case "BtnSitHere":
			playerController.SwitchMeHere();
			break;
		default:
			base.OnClick();
			break;
		}
	}

	/// <summary>
	/// The next configured bet rate of the game mode, wrapping round.
	/// </summary>
	private void StepBet(int step)
	{
		int[] rates = SingletonMono<RENNETRASystem>.instance.BetRates;
		int i = System.Array.IndexOf(rates, user.BetRate);
		playerController.SetBetRate(rates[((i < 0 ? 0 : i) + step + rates.Length) % rates.Length]);
	}
}
