/*
 * Drives the shop dialog. OnInit collects its child panels and three tab buttons once. Each show
 * then loads the active tab list from the shop config, picks the starting tab and starts in-app
 * purchase restore behind a local waiting overlay. Every tab change, from a click or from
 * SwitchToTab, goes through OnTabChanged, which relabels the visible buttons, hides every content
 * panel, opens the panel for the selected tab and updates the title and hint. The card and wallet
 * forms return to the pack list through SwitchContent, which uses currentContentType to know which
 * form to hide, and EnableWaiting swaps between the content container and the status overlay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENNETRA;
using RENNETRA.Payment;

public class BCDXUIShop : BCDXUIBaseDialogHandler
{
    /// <summary>
    /// Number of tab buttons in the prefab; OnInit looks up Tab0 to Tab2 and OnClick routes exactly
    /// those names, so changing this needs matching children and cases.
    /// </summary>
    const int NUMBER_TABS_PER_PAGE = 3;
    /// <summary>
    /// Filled in OnInit in child order, so entry i is the button named "Tab" + i.
    /// </summary>
    private List<BCDXUIShopTab> tabControllers = new List<BCDXUIShopTab>();
    private GameObject container;
    private BCDXUIShopPackList packList;
    private BCDXUIShopCardPayment caPmt;
    private BCDXUIShopCardExchange caExc;
    private BCDXUIShopMomoExchange mmExc;
    private BCDXUIShopHistory history;
    private BCDXUIShopCodeHistory cHistory;
    private BCDXUIShopCodeToDiamond cToDm;
    private BCDXUIShopStatus status;
    private UILabel title;
    private UILabel hint;
    private GameObject tabs;
    private BCDXUIShopRestore restore;

    /// <summary>
    /// Set to true in OnBeginShow and back to false in OnBeginHide.
    /// </summary>
    public bool isShowing;

    #region Initilization

    /// <summary>
    /// Children are found by their "@" names, so each must exist in the prefab; registering as the
    /// shop's uiController at the end lets RENNETRAShop reach this dialog.
    /// </summary>
    public override void OnInit()
    {
        container = this.FindChild("@Container");
        packList = this.FindChild<BCDXUIShopPackList>("@PackList");
        caPmt = this.FindChild<BCDXUIShopCardPayment>("@CaPmt");
        caExc = this.FindChild<BCDXUIShopCardExchange>("@CaExc");
        mmExc = this.FindChild<BCDXUIShopMomoExchange>("@MmExc");
        history = this.FindChild<BCDXUIShopHistory>("@History");
        cHistory = this.FindChild<BCDXUIShopCodeHistory>("@CHistory");
        cToDm = this.FindChild<BCDXUIShopCodeToDiamond>("@CToDm");
        status = this.FindChild<BCDXUIShopStatus>("@Status");
        title = this.FindChild<UILabel>("@TitleLabel");
        hint = this.FindChild<UILabel>("@HintLabel");
        tabs = this.FindChild("@Tabs");

        restore = this.FindChild<BCDXUIShopRestore>("@Restore");

        // Cleared first so a repeated OnInit does not append a second set of three controllers.
        tabControllers.Clear();
        for (int i = 0; i < NUMBER_TABS_PER_PAGE; i++)
        {
            BCDXUIShopTab tabController = tabs.transform.FindChild("Tab" + i).gameObject.GetComponent<BCDXUIShopTab>();
            tabControllers.Add(tabController);
        }

        SingletonMono<RENNETRAShop>.instance.uiController = this;
    }

    #endregion

    #region Tabs

    /// <summary>
    /// Tabs active for the current shop type, reloaded on every show; the start and selected ids
    /// index into this list.
    /// </summary>
    private List<RENNETRAShopTabType> shopTabs;
    /// <summary>
    /// The content shown last, read by SwitchContent to decide which form to hide when returning to
    /// the pack list.
    /// </summary>
    private RENNETRAShopContentType currentContentType;
    /// <summary>
    /// First list index shown on the visible page of buttons; OnBeginShow resets it to 0.
    /// </summary>
    private int currentTabStartID;
    private int currentTabSelectedID;

    public override void OnBeginShow(object parameter)
    {
        isShowing = true;

        // The show parameter is expected to be a BCDXUIShopParams carrying the shop type and the
        // tab to open.
        BCDXUIShopParams shopParams = parameter as BCDXUIShopParams;
        shopTabs = RENNETRAShop.config.GetActiveTabs(shopParams.shopType);
        currentTabStartID = 0;
        // Stored before the lookup because FindTabIndex returns the current selection when initTab
        // is not on the visible page, so the config default becomes the fallback.
        currentTabSelectedID = RENNETRAShop.config.GetDefaultTab();

        currentTabSelectedID = FindTabIndex(shopParams.initTab);
        // A default outside the list is replaced by the first tab, e.g. a default of 4 with two
        // active tabs gives 0.
        if (currentTabSelectedID < 0 || currentTabSelectedID >= shopTabs.Count)
        {
            currentTabSelectedID = 0;
        }

        currentContentType = RENNETRAShopContentType.ItemList;

        // Clears any overlay left from the previous visit and reactivates the container before
        // ResetGUI builds the tabs.
        EnableWaiting(false);

        ResetGUI();

        restore.Setup(this);
        restore.Disable();

        // The local overlay keeps the content visible while the purchase service initializes; both
        // outcomes clear it, and restore runs only after initialization succeeds.
        EnableLocalWaiting(true);
        Singleton<BCDXIAPPayment>.instance.InitializeIfNeeded().Then(() =>
        {
            Singleton<BCDXIAPPayment>.instance.RestorePurchases();
            EnableLocalWaiting(false);
        }).Catch(ex =>
        {
            EnableLocalWaiting(false);
        });
    }

    public override void OnBeginHide(object parameter)
    {
        isShowing = false;
        base.OnBeginHide(parameter);
    }

    /// <summary>
    /// Shorthand with no data; only the card payment, card exchange and wallet forms use the data
    /// argument.
    /// </summary>
    public void SwitchContent(RENNETRAShopContentType type)
    {
        SwitchContent(type, null);
    }

    public void SwitchContent(RENNETRAShopContentType type, object data)
    {
        // Opening a form only hides the pack list, and returning to ItemList hides only the form
        // named by currentContentType, which is why the type is stored after the switch. History,
        // CodeToDiamond and CodeHistory hide nothing here because OnTabChanged hides every panel
        // before calling this.
        switch (type)
        {
            case RENNETRAShopContentType.ItemList:
                if (this.currentContentType == RENNETRAShopContentType.CardPayment)
                {
                    this.caPmt.gameObject.SetActive(false);
                }
                else if (this.currentContentType == RENNETRAShopContentType.CardExchange)
                {
                    this.caExc.gameObject.SetActive(false);
                }
                else if (this.currentContentType == RENNETRAShopContentType.MomoExchange)
                {
                    this.mmExc.gameObject.SetActive(false);
                }
                // Rebuilds the pack list for the selected tab each time it is shown.
                this.packList.Setup(this, this.shopTabs[this.currentTabSelectedID]);
                break;

            case RENNETRAShopContentType.CardPayment:
                this.packList.gameObject.SetActive(false);
                // data must be a RENNETRAConfigShopPackRecord; anything else reaches the form as null
                // and its clicks are ignored.
                this.caPmt.Setup(this, data as RENNETRAConfigShopPackRecord);
                break;

            case RENNETRAShopContentType.CardExchange:
                this.packList.gameObject.SetActive(false);
                this.caExc.Setup(this, data as RENNETRAConfigShopPackRecord);
                break;

            case RENNETRAShopContentType.MomoExchange:
                this.packList.gameObject.SetActive(false);
                this.mmExc.Setup(this, data as RENNETRAConfigShopPackRecord);
                break;

            case RENNETRAShopContentType.History:
                this.history.Setup(this);
                break;

            case RENNETRAShopContentType.CodeToDiamond:
                cToDm.Setup(this);
                break;

            case RENNETRAShopContentType.CodeHistory:
                cHistory.Setup(this);
                break;
        }

        this.currentContentType = type;
    }

    /// <summary>
    /// Local waiting keeps the content container visible and passes a zero timeout.
    /// </summary>
    public void EnableLocalWaiting(bool enable)
    {
        EnableWaiting(enable, true, 0f);
    }

    /// <summary>
    /// Full waiting hides the content container and passes a timeout of 30 to the status panel.
    /// </summary>
    public void EnableWaiting(bool enable)
    {
        EnableWaiting(enable, false, 30f);
    }

    /// <summary>
    /// Only the enable path configures the status panel; disabling always restores the container
    /// and hides the status panel, whichever mode was on.
    /// </summary>
    public void EnableWaiting(bool enable, bool isLocal, float timeout)
    {
        if (enable)
        {
            container.SetActive(isLocal);
            status.gameObject.SetActive(true);
            this.status.Setup(timeout, isLocal);
        }
        else
        {
            container.SetActive(true);
            status.gameObject.SetActive(false); ;
        }
    }
    #endregion

    #region Shop Tab UI

    /// <summary>
    /// Buttons beyond the number of active tabs are disabled, e.g. with two tabs only Tab2 is;
    /// OnTabChanged then configures the rest and opens the selected content.
    /// </summary>
    private void ResetGUI()
    {
        for (int i = this.shopTabs.Count; i < NUMBER_TABS_PER_PAGE; i++)
        {
            tabControllers[i].SetEnable(false);
        }

        OnTabChanged();
    }

    /// <summary>
    /// Searches only the visible page, from currentTabStartID to two past it, clamped to the list
    /// end. When the tab is not found it returns the current selection, so callers never get a
    /// not-found value.
    /// </summary>
    private int FindTabIndex(RENNETRAShopTabType tab)
    {
        int endIndex = this.currentTabStartID + NUMBER_TABS_PER_PAGE - 1;
        if (endIndex >= this.shopTabs.Count)
        {
            endIndex = this.shopTabs.Count - 1;
        }

        int index = this.currentTabSelectedID;
        for (int i = this.currentTabStartID; i <= endIndex; ++i)
        {
            if (tab == this.shopTabs[i])
            {
                index = i;
                break;
            }
        }

        return index;
    }

    /// <summary>
    /// Lets forms such as the card exchange jump to a tab; it redraws only when the index changes,
    /// and a tab missing from the page leaves the selection as it is.
    /// </summary>
    public void SwitchToTab(RENNETRAShopTabType tab)
    {
        int index = FindTabIndex(tab);
        if (this.currentTabSelectedID != index)
        {
            this.currentTabSelectedID = index;
            OnTabChanged();
        }
    }

    /// <summary>
    /// Walks the visible page of tabs, setting each button's visibility, enabled and selected
    /// state, data index and icon, then hides every content panel and opens the one for the
    /// selected tab.
    /// </summary>
    private void OnTabChanged()
    {
        int endIndex = this.currentTabStartID + NUMBER_TABS_PER_PAGE - 1;
        if (endIndex >= this.shopTabs.Count)
        {
            endIndex = this.shopTabs.Count - 1;
        }

        int ctlIndex = 0;
        for (int i = this.currentTabStartID; i <= endIndex; ++i)
        {
            // Cash-out and wallet tabs are shown only when their feature flag is on in the config
            // manager; all other tabs are always shown.
            if (shopTabs[i] == RENNETRAShopTabType.CardExchange)
            {
                tabControllers[i].gameObject.SetActive(SingletonMono<RENNETRAConfigManager>.instance.featuresEnabled.COut);
            }
            else if (shopTabs[i] == RENNETRAShopTabType.MomoExchange)
            {
                tabControllers[i].gameObject.SetActive(SingletonMono<RENNETRAConfigManager>.instance.featuresEnabled.MmCOut);
            }
            else
            {
                tabControllers[i].gameObject.SetActive(true);
            }
            tabControllers[i].SetEnable(true);
            if (i == this.currentTabSelectedID)
            {
                tabControllers[ctlIndex].SetState(this.shopTabs[i], true);
            }
            else
            {
                tabControllers[ctlIndex].SetState(this.shopTabs[i], false);
            }
            // dataIndex maps the button back to its list index for OnClickTab.
            tabControllers[ctlIndex].dataIndex = i;
            tabControllers[ctlIndex].SetIcon(GetTabIcon(this.shopTabs[i]));
            ++ctlIndex;
        }

        // Every panel is hidden before SwitchContent opens one, so no panel from the previous tab
        // stays visible.
        packList.gameObject.SetActive(false);
        caPmt.gameObject.SetActive(false);
        caExc.gameObject.SetActive(false);
        mmExc.gameObject.SetActive(false);
        history.gameObject.SetActive(false);
        cHistory.gameObject.SetActive(false);
        cToDm.gameObject.SetActive(false);

        // Skipped when there are no active tabs, leaving all panels hidden and the title and hint
        // as they were.
        if (this.currentTabSelectedID >= 0 && this.shopTabs.Count > 0)
        {
            if (this.shopTabs[this.currentTabSelectedID] == RENNETRAShopTabType.History)
            {
                SwitchContent(RENNETRAShopContentType.History);
            }
            else if (this.shopTabs[this.currentTabSelectedID] == RENNETRAShopTabType.CodeHistory)
            {
                SwitchContent(RENNETRAShopContentType.CodeHistory);
            }
            else if (this.shopTabs[this.currentTabSelectedID] == RENNETRAShopTabType.CodeToDiamond)
            {
                SwitchContent(RENNETRAShopContentType.CodeToDiamond);
            }
            else
            {
                // Tabs not listed above, such as the store, card and gold tabs, open the pack list
                // for that tab.
                SwitchContent(RENNETRAShopContentType.ItemList);
            }

            UpdateHint(this.shopTabs[this.currentTabSelectedID]);
        }
    }

    /// <summary>
    /// Maps a tab to its icon sprite name; History and CodeHistory share an icon, as do the two
    /// Google Play tabs, and any unlisted type, such as GoldAppleStore, gets the diamond icon.
    /// </summary>
    private string GetTabIcon(RENNETRAShopTabType tab)
    {
        switch (tab)
        {
            case RENNETRAShopTabType.CardExchange: return "iconTab_card";
            case RENNETRAShopTabType.History: return "iconTab_History";
            case RENNETRAShopTabType.GooglePlay: return "iconTab_googlePlay";
            case RENNETRAShopTabType.AppleStore: return "iconTab_appleStore";
            case RENNETRAShopTabType.MomoExchange: return "iconTab_momo";
            case RENNETRAShopTabType.DiamondToCode: return "iconTab_createCode";
            case RENNETRAShopTabType.CodeToDiamond: return "iconTab_inputCode";
            case RENNETRAShopTabType.CodeHistory: return "iconTab_History";
            case RENNETRAShopTabType.BuyGold: return "iconTab_gold";
            case RENNETRAShopTabType.GoldGooglePlay: return "iconTab_googlePlay";
            default: return "iconTab_diamond";
        }
    }

    /// <summary>
    /// Indexes the list directly, so the active tab list must not be empty.
    /// </summary>
    public RENNETRAShopTabType GetCurrentTabType()
    {
        return this.shopTabs[this.currentTabSelectedID];
    }

    #endregion

    #region Shop Callback

    /// <summary>
    /// Called when a card top-up starts, flagging restore to reload its paid list.
    /// </summary>
    public void NotifyNewTransaction()
    {
        this.restore.SetUpdatePaidList(true);
    }

    #endregion

    #region UI Loading Data

    /// <summary>
    /// The hint is cleared first, so tabs without a hint show none while the title is always set.
    /// The wallet hint appears only when the user's phone number is empty, and the cash-out hint is
    /// filled with the shop's formatted cash-out limit.
    /// </summary>
    private void UpdateHint(RENNETRAShopTabType currentTab)
    {
        hint.text = string.Empty;

        switch (currentTab)
        {
            case RENNETRAShopTabType.MomoExchange:
                this.title.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.MOMO_TITLE);
                if (SingletonMono<RENNETRAUserData>.instance.PhoneNumber == string.Empty)
                {
                    hint.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.MOMO_NUMBER_HINT);
                }
                break;

            case RENNETRAShopTabType.CardExchange:
                this.title.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.SHOP_CASH_OUT_TITLE);
                hint.text = string.Format(ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.SHOP_CASH_OUT_HINT), RENNETRAUtils.GetFormattedMoneyText(SingletonMono<RENNETRAShop>.instance.CashOutLimit));
                break;

            case RENNETRAShopTabType.History:
                this.title.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.SHOP_CASH_OUT_HISTORY_TITLE);
                hint.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.SHOP_CASH_OUT_HISTORY_HINT);
                break;

            case RENNETRAShopTabType.DiamondToCode:
                this.title.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.DIAMOND_TO_CODE_TITLE);
                break;

            case RENNETRAShopTabType.CodeToDiamond:
                this.title.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.CODE_TO_DIAMOND_TITLE);
                break;

            case RENNETRAShopTabType.CodeHistory:
                this.title.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.CODE_HISTORY_TITLE);
                break;

            case RENNETRAShopTabType.BuyGold:
                this.title.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.SHOP_TITLE_BUY_GOLD);
                break;
            case RENNETRAShopTabType.GoldGooglePlay:
                this.title.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.SHOP_TITLE_BUY_GOLD);
                break;
            case RENNETRAShopTabType.GoldAppleStore:
                this.title.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.SHOP_TITLE_BUY_GOLD);
                break;

            // Any other tab, the store and diamond tabs included, gets the cash-in title, with a
            // hint only for Google Play.
            default:
                this.title.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.SHOP_CASH_IN_TITLE);
                if (currentTab == RENNETRAShopTabType.GooglePlay)
                {
                    hint.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.SHOP_CASH_IN_HINT_GOOGLE_STORE);
                }
                break;
        }
    }
    #endregion

    #region UI Event

    /// <summary>
    /// NGUI click handler that dispatches on the clicked object's name; the tab cases must match
    /// the Tab0 to Tab2 children looked up in OnInit.
    /// </summary>
    void OnClick()
    {
        GameObject sender = UICamera.selectedObject;
        switch (sender.name)
        {
            case "BtnClose":
                OnBtnClose();
                break;
            case "Tab0":
            case "Tab1":
            case "Tab2":
                OnClickTab(sender);
                break;
        }
    }

    public void OnBtnClose()
    {
        RENNETRAGuiManager.HidePanel(SingletonMono<RENNETRAGuiManager>.instance.guiShop);
    }

    /// <summary>
    /// Buttons whose data index is outside the active list, such as those disabled by ResetGUI, are
    /// ignored, and clicking the selected tab again does nothing.
    /// </summary>
    private void OnClickTab(GameObject tab)
    {
        BCDXUIShopTab tabController = tab.GetComponent<BCDXUIShopTab>();
        if (tabController.dataIndex < 0 || tabController.dataIndex >= this.shopTabs.Count)
        {
            return;
        }

        if (this.currentTabSelectedID != tabController.dataIndex)
        {
            this.currentTabSelectedID = tabController.dataIndex;
            OnTabChanged();
        }
    }

    /// <summary>
    /// Set just before the browser opens and read in OnApplicationPause to refresh the profile once
    /// the app returns.
    /// </summary>
    private bool isOpeningWebsite = false;

    /// <summary>
    /// Refreshes the access token first so the URL carries a current token. The overlay is cleared
    /// on both outcomes, and a refresh error is shown in a dialog instead of opening the page.
    /// </summary>
    private void __OpenWebsite()
    {
        EnableLocalWaiting(true);
        SingletonMono<RENNETRAUserAuthenticator>.instance.RefreshToken(ex =>
        {
            EnableLocalWaiting(false);
            if (ex == null)
            {
                // The ref parameter is the selected tab's enum name in lower case, or "none" when
                // there are no tabs.
                string tabName = "none";
                if (currentTabSelectedID >= 0 && shopTabs.Count > 0)
                {
                    tabName = shopTabs[currentTabSelectedID].ToString().ToLower();
                }

                string platformName = "unknown";
                platformName = "android";
                string url = SingletonMono<RENNETRASystem>.instance.GameWebsite + "?"
                    + "app_code=" + SingletonMono<RENNETRASystem>.instance.AppCode + "&"
                    + "access_token=" + SingletonMono<RENNETRAUserAuthenticator>.instance.AccessToken + "&"
                    + "platform=" + platformName + "&"
					+ "ref=" + tabName;
                isOpeningWebsite = true;
                Application.OpenURL(url);
            }
            else
            {
                BCDXGUIMessageDialog.Show((data) => { return true; }, ex.Message, string.Empty, RENNETRAMessageBoxButtons.OK);
            }
        });
    }

    public void OpenWebsiteWebGL()
    {
    }

    public void OpenWebsite()
    {
        __OpenWebsite();
    }

    /// <summary>
    /// Opens the dialer through a tel: URL built from the support number.
    /// </summary>
    public void OpenPhoneCall()
    {
        Application.OpenURL("tel:" + SingletonMono<RENNETRASystem>.instance.SupportPhoneNumber);
    }

    public void OpenFanpageWebGL()
    {
    }

    public void OpenFanpage()
    {
        Application.OpenURL(SingletonMono<RENNETRASystem>.instance.FacebookFanpage);
    }

    /// <summary>
    /// Unity calls this with false when the app resumes; the flag is cleared before the request, so
    /// the profile is refreshed once per website visit.
    /// </summary>
    void OnApplicationPause(bool isPaused)
    {
        if (isPaused)
        {
        }
        else
        {
            if (this.isOpeningWebsite)
            {
                this.isOpeningWebsite = false;
                SingletonMono<BCDXHTTPClient>.instance.RequestRefreshProfile();
            }
        }
    }

    #endregion
}
