using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Modal message box with a title, a message and the buttons asked for (BtnOk, BtnCancel, BtnYes,
/// BtnNo). A click hands the result to the callback, and the box closes when the callback returns
/// true. Boxes stack: the newest is on top, and Hide closes it. It needs no GUI manager, so it
/// works on the loading screen too.
/// </summary>
public class BCDXGUIMessageDialog : ComplexMonobehaviour
{
	private static readonly List<BCDXGUIMessageDialog> openDialogs = new List<BCDXGUIMessageDialog>();

	private UILabel titleLabel;
	private UILabel messageLabel;
	private RENNETRAMessageCallback callback;

	public override void Init()
	{
		titleLabel = FindChild<UILabel>("@Title");
		messageLabel = FindChild<UILabel>("@Message");
	}

	public static void Show(RENNETRAMessageCallback callback, string message, string title = "", RENNETRAMessageBoxButtons buttons = RENNETRAMessageBoxButtons.OK)
	{
		Open(callback, message, title, buttons);
	}

	private static BCDXGUIMessageDialog Open(RENNETRAMessageCallback callback, string message, string title, RENNETRAMessageBoxButtons buttons)
	{
		BCDXGUIMessageDialog dialog = new GameObject("BCDXGUIMessageDialog").AddComponent<BCDXGUIMessageDialog>();
		dialog.callback = callback;
		dialog.titleLabel.text = title;
		dialog.messageLabel.text = message;
		foreach (RENNETRADialogResult result in ResultsOf(buttons))
		{
			dialog.FindChild("Btn" + result);
		}
		openDialogs.Add(dialog);
		Debug.Log("[MessageDialog] " + title + ": " + message);
		return dialog;
	}

	/// <summary>
	/// For the loading screen: one OK button that runs onOk. The box stays up when loading goes on
	/// to the next scene.
	/// </summary>
	public static void ShowInLoading(Action onOk, string message)
	{
		DontDestroyOnLoad(Open(result =>
		{
			onOk();
			return true;
		}, message, "", RENNETRAMessageBoxButtons.OK).gameObject);
	}

	/// <summary>
	/// Closes the newest message box, if any.
	/// </summary>
	public static void Hide()
	{
		openDialogs.RemoveAll(dialog => dialog == null);
		if (openDialogs.Count > 0)
		{
			openDialogs[openDialogs.Count - 1].Close();
		}
	}

	private static RENNETRADialogResult[] ResultsOf(RENNETRAMessageBoxButtons buttons)
	{
		switch (buttons)
		{
			case RENNETRAMessageBoxButtons.OKCancel:
				return new[] { RENNETRADialogResult.Ok, RENNETRADialogResult.Cancel };
			case RENNETRAMessageBoxButtons.YesNo:
				return new[] { RENNETRADialogResult.Yes, RENNETRADialogResult.No };
			case RENNETRAMessageBoxButtons.YesNoCancel:
				return new[] { RENNETRADialogResult.Yes, RENNETRADialogResult.No, RENNETRADialogResult.Cancel };
			case RENNETRAMessageBoxButtons.RetryCancel:
				return new[] { RENNETRADialogResult.Retry, RENNETRADialogResult.Cancel };
			case RENNETRAMessageBoxButtons.AbortRetryIgnore:
				return new[] { RENNETRADialogResult.Abort, RENNETRADialogResult.Retry, RENNETRADialogResult.Ignore };
			default:
				return new[] { RENNETRADialogResult.Ok };
		}
	}

	void OnClick()
	{
		RENNETRADialogResult result;
		string name = UICamera.selectedObject.name;
		if (!name.StartsWith("Btn") || !Enum.TryParse(name.Substring(3), out result))
		{
			return;
		}
		if (callback == null || callback(result))
		{
			Close();
		}
	}

	private void Close()
	{
		openDialogs.Remove(this);
		gameObject.SetActive(false);
		Destroy(gameObject);
	}
}
