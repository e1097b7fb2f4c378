/*
 * Holds the scene's dialog handlers plus a waiting overlay and a gun camera, and hides every
 * assigned dialog and the overlay when the manager wakes, so a scene starts with nothing open. The
 * static ShowPanel and HidePanel pairs serve any caller: the dialog-handler forms run the
 * handler's hooks, and the GameObject forms only switch activity.
 */
using UnityEngine;

/// <summary>
/// The scene's dialogs, each hidden until shown. ShowPanel activates a dialog and hands it the
/// caller's parameter; HidePanel tells it and deactivates it.
/// </summary>
public class RENNETRAGuiManager : SingletonMono<RENNETRAGuiManager>
{
	public BCDXUIUserAuthenticator guiUserAuthenticator;
	public BCDXUIUserAuthenticationMethod guiUserAuthenticationMethod;
	public BCDXUIRanking guiRanking;
	public BCDXUIReport guiReport;
	public BCDXUIHelp guiHelp;
	public BCDXUISupportCode guiGiftCode;
	public BCDXUIShop guiShop;
	public BCDXUIReferrer guiReferrer;
	public BCDXUIBetSelector guiBetSelector;
	public BCDXUIBetInviter guiBetInviter;
	public BCDXUIVSModeResult guiVSModeResult;
	public BCDXUIMegaprizeWinner guiMegaprizeWinner;
	public BCDXUIUserDisplayName guiUserDisplayName;
	public UIAchievesHandler guiAchievesHandler;
	public GameObject guiWaiting;
	public Camera gunUICamera;

	void Awake()
	{
		// guiWaiting and gunUICamera are not dialog handlers, so they stay out of this array; an
		// unassigned field is passed over by the null test below.
		BCDXUIBaseDialogHandler[] dialogs = {
			guiUserAuthenticator, guiUserAuthenticationMethod, guiRanking, guiReport, guiHelp, guiGiftCode, guiShop,
			guiReferrer, guiBetSelector, guiBetInviter, guiVSModeResult, guiMegaprizeWinner, guiUserDisplayName, guiAchievesHandler
		};
		foreach (BCDXUIBaseDialogHandler dialog in dialogs)
		{
			if (dialog != null)
			{
				dialog.gameObject.SetActive(false);
			}
		}
		if (guiWaiting != null)
		{
			guiWaiting.SetActive(false);
		}
	}

	public static void ShowPanel(BCDXUIBaseDialogHandler panel, object parameter = null)
	{
		// The object is activated before OnBeginShow, and HidePanel calls OnBeginHide before
		// deactivating, so each hook runs while the dialog's object is active.
		panel.gameObject.SetActive(true);
		panel.OnBeginShow(parameter);
	}

	public static void ShowPanel(GameObject panel, object parameter = null)
	{
		panel.SetActive(true);
	}

	public static void HidePanel(BCDXUIBaseDialogHandler panel)
	{
		panel.OnBeginHide(null);
		panel.gameObject.SetActive(false);
	}

	public static void HidePanel(GameObject panel)
	{
		panel.SetActive(false);
	}
}
