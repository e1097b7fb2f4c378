/*
 * Referral dialog that switches between four tab panels. OnClickTab highlights the matching tab,
 * hides every panel, then calls Setup on the chosen one and sets the localized title. It passes
 * itself to Setup so that panels can show or hide the shared waiting overlay through
 * EnableWaiting. Showing the dialog clears the overlay and opens the Info tab. Closing it asks the
 * HUD to re-query pending rewards.
 */
using UnityEngine;
using Localizer = ManualSingletonMono<RENNETRALocalization>;
using Object = UnityEngine.Object;
using System.Collections.Generic;

public class BCDXUIReferrer : BCDXUIBaseDialogHandler
{
    public List<BCDXUIReferrerTab> tabs;
    public GameObject waiting;
    public BCDXUIReferralList referralList;
    public BCDXUIReferrerInfo info;
    public BCDXUIReferrerStatus status;
    public BCDXUIReferrerHelp help;
    public UILabel title;

    public override void OnInit()
    {
    }

    public override void OnBeginShow(object parameter)
    {
        EnableWaiting(false);

        OnClickTab(BCDXUIReferrerTabType.Info);
    }

    public override void OnBeginHide(object parameter)
    {
        base.OnBeginHide(parameter);
    }

    private void OnClick()
    {
        var selected = UICamera.selectedObject;
        // Tab buttons are found by object name. Their dataIndex is cast straight to
        // BCDXUIReferrerTabType, so each index must be one of the enum values 0 to 3.
        switch (selected.name)
        {
            case "BtnClose":
                OnBtnClose();
                break;
            case "Tab0":
            case "Tab1":
            case "Tab2":
            case "Tab3":
                OnClickTab((BCDXUIReferrerTabType)selected.GetComponent<BCDXUIReferrerTab>().dataIndex);
                break;
        }
    }

    private void OnClickTab(BCDXUIReferrerTabType tabIndex)
    {
        for (int i = 0; i < tabs.Count; ++i)
        {
            if (tabs[i].dataIndex != (int)tabIndex)
            {
                tabs[i].SetState(false);
            }
            else
            {
                tabs[i].SetState(true);
            }
        }

        // All four panels are turned off first, so only the selected one stays visible. The Info
        // and Help Setup methods shown here turn their own object back on.
        referralList.gameObject.SetActive(false);
        info.gameObject.SetActive(false);
        status.gameObject.SetActive(false);
        help.gameObject.SetActive(false);

        switch (tabIndex)
        {
            case BCDXUIReferrerTabType.Info:
                info.Setup(this);
                title.text = Localizer.instance.GetString(RENNETRAStringConst.REFERRAL_INFO_TITLE);
                break;
            case BCDXUIReferrerTabType.ReferralList:
                referralList.Setup(this);
                title.text = Localizer.instance.GetString(RENNETRAStringConst.REFERRAL_LIST_TITLE);
                break;
            case BCDXUIReferrerTabType.Status:
                status.Setup(this);
                title.text = Localizer.instance.GetString(RENNETRAStringConst.REFERRAL_STATUS_TITLE);
                break;
            case BCDXUIReferrerTabType.Help:
                help.Setup(this);
                title.text = Localizer.instance.GetString(RENNETRAStringConst.REFERRAL_HELP_TITLE);
                break;
        }
    }

    public void EnableWaiting(bool enable)
    {
        waiting.SetActive(enable);
    }

    private void OnBtnClose()
    {
        RENNETRAGuiManager.HidePanel(SingletonMono<RENNETRAGuiManager>.instance.guiReferrer);
        // Re-fetches the waiting reward count so the HUD badge reflects anything claimed while the
        // dialog was open.
        BCDXUIReferrerHUD.instance.CheckReward();
    }
}
