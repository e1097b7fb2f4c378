/*
 * Shows a report form with a subject and a content input, checks both locally, and posts them with
 * device info to the server's user-report endpoint. OnBeginShow stores the caller's callbacks,
 * clears the fields and sets localized placeholders. OnClick routes the send and close buttons by
 * object name. The panel hides either from the close button or after a successful send, and each
 * path then runs its own optional callback.
 */
using ArabicSupport;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Callbacks the opener passes to OnBeginShow; either may be left null.
/// </summary>
public class BCDXUIReportParams
{
    public Action closeCallback;
    public Action sendCallback;
}
public class BCDXUIReport : BCDXUIBaseDialogHandler
{
    public UIInput subject;
    public UIInput content;
    BCDXUIReportParams guiParams;

    public override void OnInit()
    {
    }

    public override void OnBeginShow(object parameter)
    {
        // The cast yields null for any other parameter type, which is why every callback use
        // checks guiParams first.
        guiParams = parameter as BCDXUIReportParams;
        subject.value = string.Empty;
        content.value = string.Empty;

        subject.defaultText = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.REPORT_SUBJECT);
        content.defaultText = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.REPORT_CONTENT);
    }

    public override void OnBeginHide(object parameter)
    {
        base.OnBeginHide(parameter);
    }

    void OnClick()
    {
        // Buttons are told apart by the GameObject name of the current UI selection, so renaming
        // BtnSend or BtnClose in the prefab stops them from doing anything.
        GameObject obj = UICamera.selectedObject;

        switch (obj.name)
        {
            case "BtnSend":
                {
                    OnSend();
                }
                break;
            case "BtnClose":
                {
                    OnBtnClose();
                }
                break;
        }
    }

    void OnBtnClose()
    {
        RENNETRAGuiManager.HidePanel(SingletonMono<RENNETRAGuiManager>.instance.guiReport);
        if (guiParams != null && guiParams.closeCallback != null)
            guiParams.closeCallback();
    }

    void OnSend()
    {
        // Null or fewer than 6 characters fails, so a 3-character subject such as "Bug" is
        // rejected and, after OK, focus returns to the subject field. Content is not checked until
        // the subject passes.
        if (string.IsNullOrEmpty(subject.value) || subject.value.Length < 6)
        {
            BCDXGUIMessageDialog.Show((result) =>
            {
                subject.isSelected = true;
                return true;
            }, ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.REPORT_SUBJECT_VALIDATING), string.Empty, RENNETRAMessageBoxButtons.OK);
            return;
        }

        if (string.IsNullOrEmpty(content.value) || content.value.Length < 6)
        {
            BCDXGUIMessageDialog.Show((result) =>
            {
                content.isSelected = true;
                return true;
            }, ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.REPORT_CONTENT_VALIDATING), string.Empty, RENNETRAMessageBoxButtons.OK);
            return;
        }

        SingletonMono<BCDXHTTPClient>.instance.SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod.POST, 

            "/api/user-report/", 

            new Dictionary<string, object>() 
                { { "title", subject.value }, 
                  { "content", content.value },
                  { "device_info", SystemHelper.GetDeviceInfo() } }, 

            (code, data) =>
            {
                // On failure the panel stays open with the typed text, so the player can retry;
                // sendCallback runs only on success.
                if (code != BCDXAPIServerErrorCodes.Success)
                {
                    BCDXGUIMessageDialog.Show((result) =>
                    {
                        return true;
                    }, ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.REPORT_SEND_FAILED), string.Empty, RENNETRAMessageBoxButtons.OK);
                    return;
                }

                RENNETRAGuiManager.HidePanel(SingletonMono<RENNETRAGuiManager>.instance.guiReport);
                if (guiParams != null && guiParams.sendCallback != null)
                    guiParams.sendCallback();
            });
    }
}
