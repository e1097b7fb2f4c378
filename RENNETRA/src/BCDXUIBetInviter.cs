/*
 * Shows a bet invitation dialog with the current invite rate and reports Accept or Deny to
 * RENNETRABetInviter, along with a "deny until session end" option the player can toggle. Either
 * answer closes the dialog and clears the inviter's showing flag.
 */
using UnityEngine;

public class BCDXUIBetInviter : BCDXUIBaseDialogHandler
{
	public UILabel message;

	private bool denyInviterUntilEndSession;

	public override void OnInit()
	{

	}

	public override void OnBeginShow (object parameter)
	{
        this.message.text = string.Format(RENNETRALocalization.instance.GetString(RENNETRAStringConst.INVITER_MESSAGE), RENNETRABetInviter.instance.CurrentInviteBetRate);
	}

	public override void OnBeginHide (object parameter)
	{
		base.OnBeginHide (parameter);
	}

	private void OnClick()
	{
		UnityEngine.GameObject go = UICamera.selectedObject;
		switch (go.name) {
		case "BtnOk":
			RENNETRABetInviter.instance.Accept(GetOption());
			Close();
			break;
		case "BtnCancel":
			RENNETRABetInviter.instance.Deny(GetOption());
			Close();
			break;
		case "BtnOption1":
			// This only flips the flag. The flag is read when Ok or Cancel builds the option, and
			// it is not reset on later shows.
			denyInviterUntilEndSession = !denyInviterUntilEndSession;
			break;
		}
	}

	private RENNETRABetInviterOption GetOption()
	{
		RENNETRABetInviterOption option = new RENNETRABetInviterOption ();
		option.denyInviterUntilEndSession = denyInviterUntilEndSession;
		return option;
	}

	private void Close()
	{
		RENNETRABetInviter.instance.isShowingInviter = false;
		RENNETRAGuiManager.HidePanel(RENNETRAGuiManager.instance.guiBetInviter);
	}
}
