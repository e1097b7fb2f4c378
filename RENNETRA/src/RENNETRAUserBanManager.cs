/*
 * Checks, once the game client has logged in, whether the account is banned, and after a ban
 * offers a report form before the app exits. CheckBanned shows a waiting panel and restarts a
 * coroutine that polls the login status every half second and then posts to the account-status
 * endpoint. The response callback records completion and the ban flag, which HasCheckBannedFinish
 * and IsBanned expose. Every path after a ban ends in RENNETRASystem.Exit.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

/// Handle checking when a player is banned
public class RENNETRAUserBanManager: SingletonMono<RENNETRAUserBanManager>
{
    /// Check status has finished
    private bool hasCheckBannedFinish = false;

    /// Is banned or not
    private bool isBanned = false;

    /// Coroutine for waiting check banned
    private Coroutine checkBannedCoroutine;

    public bool HasCheckBannedFinish {
        get {
            return this.hasCheckBannedFinish;
        }
    }

    /// Is the user banned
    public bool IsBanned {
        get {
            return this.isBanned;
        }
    }

    /// Request status checking
    public void CheckBanned()
    {
        // The panel is hidden only inside the response callback, so it stays up through the login
        // wait and the request.
        RENNETRAGuiManager.ShowPanel(SingletonMono<RENNETRAGuiManager>.instance.guiWaiting);

        // Reset before the new coroutine starts, so anyone polling waits for this check rather
        // than an earlier one.
        this.hasCheckBannedFinish = false;

        // Keeps a single polling loop; a request already sent is not cancelled, and its callback
        // still runs.
        if (this.checkBannedCoroutine != null) {
            this.StopCoroutine(this.checkBannedCoroutine);
        }

        this.checkBannedCoroutine = this.StartCoroutine(this.CheckBannedCoroutine());
    }

    /// Wait for user connected to SFS and do checking
    private IEnumerator CheckBannedCoroutine()
    {
        // Wait for logged in
        while (RENNETRAGameClient.instance.Status != NetClientSFS.Status.LoggedIn) {
            // There is no timeout: the loop runs until the client reports LoggedIn.
            yield return new WaitForSeconds(0.5f);
        }

            // Request to API server
            SingletonMono<BCDXHTTPClient>.instance.SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod.POST, "/api/check-account-status/", null, (BCDXAPIServerErrorCodes code, JSONNode data) =>
            {
                // Set for every response code, so a finished check does not mean the request
                // succeeded; isBanned only changes when the ban code comes back.
                this.hasCheckBannedFinish = true;

                RENNETRAGuiManager.HidePanel(SingletonMono<RENNETRAGuiManager>.instance.guiWaiting);

                if (code == BCDXAPIServerErrorCodes.CHECK_BANNED_BAN)
                {
                    this.isBanned = true;

                    BCDXGUIMessageDialog.Show(
                        (RENNETRADialogResult result) =>
                        {
                            // Yes opens the report panel, where sending shows a confirmation that
                            // exits and closing exits at once; any other answer exits directly.
                            if (result == RENNETRADialogResult.Yes) {
                                // Report
                                RENNETRAGuiManager.ShowPanel(
                                    SingletonMono<RENNETRAGuiManager>.instance.guiReport,
                                    new BCDXUIReportParams {
                                        sendCallback = ()=> {
                                            this.OnReportSend();
                                        },
                                        closeCallback = ()=> {
                                            RENNETRASystem.Exit();
                                        }
                                    }
                                );

                            }
                            else {
                                RENNETRASystem.Exit();
                            }

                            return true;

                        }, (string)data["message"] + "\n" + ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.BAN_SEND_REPORT), string.Empty, RENNETRAMessageBoxButtons.YesNo);
                }
            });
    }

    /// Called when the user send report successfully
    void OnReportSend()
    {
        // The dialog's only button exits the app.
        BCDXGUIMessageDialog.Show((RENNETRADialogResult result) =>
        {
            RENNETRASystem.Exit();

            return false;

        }, ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.REPORT_SEND_SUCCESS_BAN), string.Empty, RENNETRAMessageBoxButtons.OK);
    }
}
