using UnityEngine;

/// <summary>
/// One amount of the bet selector (prefab UIBetSelectorItem): a click picks it for a new battle, a
/// click on the picked one cancels the wait. A locked item takes no click, and an amount over my
/// coins is refused.
/// </summary>
public class BCDXUIBetValue : ComplexMonobehaviour
{
	private BCDXUIBetSelector selector;
	private UILabel valueLabel;
	private GameObject locked;
	private bool isEnabled;
	private bool isSelected;

	public int BetValue { get; private set; }

	public override void Init()
	{
		valueLabel = FindChild<UILabel>("@Value");
		locked = FindChild("@Locked");
	}

	public void Setup(BCDXUIBetSelector selector, int value)
	{
		this.selector = selector;
		BetValue = value;
		valueLabel.text = RENNETRAUtils.GetFormattedMoneyText(value, false);
		SetEnable(true);
	}

	public void SetEnable(bool enable)
	{
		isEnabled = enable;
		isSelected = false;
		locked.SetActive(!enable);
	}

	void OnClick()
	{
		if (!isEnabled)
		{
			return;
		}
		if (!isSelected && BetValue > RENNETRAGameClient.instance.MySelf.Coins)
		{
			selector.help.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.VS_MODE_NOT_ENOUGH_DIAMONDS);
			return;
		}
		isSelected = !isSelected;
		selector.SelectBetValue(BetValue, isSelected);
	}
}
