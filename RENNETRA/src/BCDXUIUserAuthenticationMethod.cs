/*
 * A dialog offering guest or Facebook sign-in. The chosen RENNETRAUserAuthMethod goes to the
 * callback passed as the show parameter; the close button only hides the panel and never calls
 * back.
 */
using System;

public class BCDXUIUserAuthenticationMethod : BCDXUIBaseDialogHandler {
	private Action<RENNETRAUserAuthMethod> callback = null;
		
	public override void OnBeginShow(object parameter)
	{
        // The parameter must be an Action<RENNETRAUserAuthMethod>; any other type leaves callback
        // null.
        this.callback = parameter as Action<RENNETRAUserAuthMethod>;
	}

	void OnClick()
	{
		UnityEngine.GameObject go = UICamera.selectedObject;
		switch(go.name) {
		case "BtnClose":
			OnBtnClose();
			break;
        case "GuestMethod":
            OnChooseMethod(RENNETRAUserAuthMethod.Guest);
            break;
        case "FacebookMethod":
            OnChooseMethod(RENNETRAUserAuthMethod.Facebook);
            break;
		}
	}

    private void OnBtnClose()
    {
        RENNETRAGuiManager.HidePanel(RENNETRAGuiManager.instance.guiUserAuthenticationMethod);
	}

    private void OnChooseMethod(RENNETRAUserAuthMethod method) {
        // Hiding comes first, so the callback runs with this panel already closed.
        OnBtnClose();
        this.callback(method);
    }
}
