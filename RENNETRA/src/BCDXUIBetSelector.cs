/*
 * Builds a row of bet items from RENNETRADefines.VS_MODE_BET_ITEMS and shows either a
 * not-enough-coins notice or the commission rate. The chosen bet goes to the callback in
 * BCDXUIBetSelectorParams, together with OnCancelFinished, which re-enables the items after a wait
 * ends. Item objects are created on the first show and reused afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BCDXUIBetSelectorParams
{
    /// <summary>
    /// Receives the bet value, the new-battle flag, a false flag, and the continuation that
    /// re-enables the items.
    /// </summary>
    public Action<int, bool, bool, Action> callback;
}

// BCDXUIBetSelector
public class BCDXUIBetSelector : BCDXUIBaseDialogHandler
{
	public GameObject buttons;
	public Transform betItemsRoot;
	public UILabel help;
	public UILabel cancelLabel;

	public GameObject waiting;

	private int selectedBetValue;

	private BCDXUIBetSelectorParams uiParams;

    private BCDXVSModeController gameController;

	private List<BCDXUIBetValue> betItems = new List<BCDXUIBetValue>();
	
	public override void OnInit()
	{

	}

	public override void OnBeginShow (object parameter)
	{
        // The cast throws if the running controller is not the VS mode controller.
        this.gameController = (BCDXVSModeController)RENNETRAGameController.instance;
        this.uiParams = (BCDXUIBetSelectorParams)parameter;

		SetupBetValues();

        // 刷新游戏币
		RENNETRAUtils.RequestRefreshProfile();
	}

	public override void OnBeginHide (object parameter)
	{
		base.OnBeginHide (parameter);
	}

	void SetupBetValues()
	{
		waiting.SetActive (false);
		buttons.SetActive (true);

		// Items are instantiated only on the first show, so the reused list must match the length
		// of VS_MODE_BET_ITEMS.
		if (this.betItems.Count == 0) {
			UnityEngine.Object prefab = Resources.Load ("RENNETRA/GUI/UIBetSelectorItem");
			for (int i = 0; i < RENNETRADefines.VS_MODE_BET_ITEMS.Length; i++) {
				GameObject go = (GameObject)Instantiate (prefab);
				go.name = "Bet" + i;
                // Each item takes the root's layer so it sits on the same layer as the rest of the
                // panel.
                go.layer = this.betItemsRoot.gameObject.layer;
				go.transform.SetParent (betItemsRoot, false);
				BCDXUIBetValue item = go.GetComponent<BCDXUIBetValue> ();
				this.betItems.Add (item);
			}
		}

		for (int i = 0; i < RENNETRADefines.VS_MODE_BET_ITEMS.Length; i++) {
			betItems [i].Setup (this, RENNETRADefines.VS_MODE_BET_ITEMS [i]);
		}

		// Only the first bet item is compared with the player's coins; when it exceeds them, the
		// shortage message replaces the commission text.
		if (RENNETRADefines.VS_MODE_BET_ITEMS [0] > RENNETRAGameClient.instance.MySelf.Coins) {
			help.text = RENNETRALocalization.instance.GetString (RENNETRAStringConst.VS_MODE_NOT_ENOUGH_DIAMONDS);
		} else {
			// The rate is shown as a percentage; for example, a rate of 0.05 prints 5.
			help.text = string.Format (RENNETRALocalization.instance.GetString (RENNETRAStringConst.VS_MODE_COMMISSION_RATE), RENNETRADefines.VS_MODE_COMMISSION_RATE * 100);
		}
		cancelLabel.text = string.Empty;
	}

	public void SelectBetValue(int betValue, bool isNewBattle)
	{
		this.selectedBetValue = betValue;

        if (this.uiParams != null)
        {
            this.uiParams.callback(betValue, isNewBattle, false, this.OnCancelFinished);
        }

		// A new battle keeps only the chosen item enabled and shows the cancel hint along with the
		// winner's prize.
		if (isNewBattle)
		{
			for (int i = 0; i < RENNETRADefines.VS_MODE_BET_ITEMS.Length; i++) {
				if (betItems [i].BetValue != betValue) {
					betItems [i].SetEnable (false);
				}
			}
            waiting.SetActive(false);
			buttons.SetActive(false);
			cancelLabel.text = RENNETRALocalization.instance.GetString(RENNETRAStringConst.VS_MODE_CANCEL_BATTLE);
			// Twice the commission rate is deducted: a bet of 100 at rate 0.05 gives 100 × 0.9 =
			// 90.
			help.text = string.Format(RENNETRALocalization.instance.GetString(RENNETRAStringConst.VS_MODE_WINNER_PRIZE), betValue * (1f - 2 * RENNETRADefines.VS_MODE_COMMISSION_RATE));
		}
		else
		{
			// Otherwise the waiting indicator shows and every item stays disabled until
			// OnCancelFinished runs.
			waiting.SetActive(true);
            buttons.SetActive(true);
			cancelLabel.text = string.Empty;
			help.text = string.Format(RENNETRALocalization.instance.GetString(RENNETRAStringConst.VS_MODE_COMMISSION_RATE), RENNETRADefines.VS_MODE_COMMISSION_RATE * 100);
			for (int i = 0; i < RENNETRADefines.VS_MODE_BET_ITEMS.Length; i++) {
				betItems [i].SetEnable (false);
			}
		}
	}

	private void OnCancelFinished()
	{
        waiting.SetActive(false);
		for (int i = 0; i < RENNETRADefines.VS_MODE_BET_ITEMS.Length; i++) {
			betItems [i].SetEnable (true);
		}
	}

	void OnClick()
	{
		UnityEngine.GameObject go = UICamera.selectedObject;
		switch (go.name) {
		case "BtnClose":
			RENNETRAGuiManager.HidePanel(RENNETRAGuiManager.instance.guiBetSelector);
            RENNETRAGameController.instance.ReturnToMainMenu();
			break;

		case "BtnAddDiamond":
			RENNETRAGuiManager.HidePanel(RENNETRAGuiManager.instance.guiBetSelector);
			break;
		}
	}
}
