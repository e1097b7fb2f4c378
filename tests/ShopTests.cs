/*
 * These xUnit tests drive the shop through the Game helpers: they click buttons, run the game loop
 * until a condition holds, then check labels, message texts and the diamond balance that the
 * server reports. Open and Answer are used in sequence: a shop entry is opened, a pack is clicked,
 * and the resulting message box is read and dismissed before the balance is compared with the 1000
 * diamonds a fresh guest is expected to hold. Tests that change server settings put them back in a
 * finally block, because the changed values would otherwise reach the tests that run later.
 */
using System;
using RENNETRA.Host;
using RENNETRA.Server;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace RENNETRA.Tests
{
	/// <summary>
	/// The shop: its entries and tabs, store and card top-ups (unpaid), card and MoMo cash-outs,
	/// transfer codes, gift codes, and the website and support links.
	/// </summary>
	public class ShopTests
	{
		/// <summary>
		/// Reads the balance from the server's account record for the signed-in user name, so
		/// charges and grants count only once the server has applied them.
		/// </summary>
		private static int Diamonds()
		{
			return Game.Account(SingletonMono<RENNETRAUserAuthenticator>.instance.UserName).Diamond;
		}

		/// <summary>
		/// Clicks a button that opens the shop, then lets the store start.
		/// </summary>
		private static void Open(string button)
		{
			Game.Click(button);
			Assert.True(SingletonMono<RENNETRAGuiManager>.instance.guiShop.isShowing);
			Game.RunFor(0.5f);
		}

		/// <summary>
		/// Waits for a message box, answers it with the button and gives its text.
		/// </summary>
		private static string Answer(string button = "BtnOk")
		{
			Game.RunUntil(() => Game.Message() != null, what: "a message");
			// The text is taken before the click, because clicking the button dismisses the box.
			string message = Game.Message();
			Game.Click(button);
			// A short run lets the dialog close before the caller's next step.
			Game.RunFor(0.3f);
			return message;
		}

		private static void Type(string input, string text)
		{
			// The command's reply must begin with "typed", so a missing input field fails here
			// rather than at a later, less clear assertion.
			Assert.StartsWith("typed", Commands.Run("type " + input + " " + text));
		}

		[Fact]
		public void ShopOpensOnTheTabOfEachEntryAndSwitchesTabs()
		{
			Game.StartAsGuest();
			Open("@DiamondContent");
			Assert.Equal(Game.Text(1047), Game.Label("@TitleLabel"));
			Assert.Equal(Game.Text(1053), Game.Label("@HintLabel"));
			Assert.Equal("+50", Game.Label("@Bonus"));
			// Tab0 shows the +50 bonus with hint 1053, while Tab1 shows +25 and an empty hint.
			Game.Click("Tab1", "guiShop");
			Assert.Equal("+25", Game.Label("@Bonus"));
			Assert.Equal(string.Empty, Game.Label("@HintLabel"));

			Game.Click("BtnClose", "guiShop");
			Open("@BtnCaOut");
			Assert.Equal(Game.Text(1048), Game.Label("@TitleLabel"));
			// The "500,000" matches the daily cash-out limit that
			// CashOutOverTheDailyLimitShowsTheLimit restores afterwards.
			Assert.Equal(string.Format(Game.Text(1051), "500,000"), Game.Label("@HintLabel"));
			Game.Click("BtnClose", "guiShop");
			Open("@BtnTransferDiamond");
			Assert.Equal(Game.Text(1148), Game.Label("@TitleLabel"));
			Game.Click("BtnClose", "guiShop");
			Open("@BtnAddGold");
			Assert.Equal(Game.Text(1159), Game.Label("@TitleLabel"));
		}

		[Fact]
		public void MomoTabIsHiddenWhileItsSwitchIsOff()
		{
			Game.Configure(s => s.Config.Feature["MoMoCashOut"] = false);
			try
			{
				Game.StartAsGuest();
				Open("@BtnCaOut");
				Assert.NotNull(Game.Find("Tab0"));
				Assert.Null(Game.Find("Tab1"));

				// The store's card tab takes that slot on the next opening.
				Game.Click("BtnClose", "guiShop");
				Open("@DiamondContent");
				Game.Click("Tab1", "guiShop");
				Assert.Equal("+25", Game.Label("@Bonus"));
			}
			finally
			{
				Game.Configure(s => s.Config.Feature["MoMoCashOut"] = true);
			}
		}

		[Fact]
		public void GooglePlayGoldTabStaysWhileLocalPaymentIsOff()
		{
			// This setting is undone by ResetServer rather than by writing the old value back.
			Game.Configure(s => s.Boot.Lcpm = false);
			try
			{
				Game.StartAsGuest();
				Open("@BtnAddGold");
				Assert.Equal(Game.Text(1159), Game.Label("@TitleLabel"));
				// Tab0 still carries the Google Play icon while local payment is off.
				Assert.Equal("iconTab_googlePlay", Game.Find("Tab0").GetComponent<BCDXUIShopTab>().icon.spriteName);
			}
			finally
			{
				Game.ResetServer();
			}
		}

		[Fact]
		public void StorePurchaseEndsUnpaidAndGrantsNothing()
		{
			Game.StartAsGuest();
			Open("@DiamondContent");
			Game.Click("Pack0");
			// Only the start of the message is compared, and the balance of 1000 shows that
			// nothing was granted.
			Assert.StartsWith(Game.Text(1040), Answer());
			Assert.Equal(1000, Diamonds());
		}

		[Fact]
		public void DeliveredStoreReceiptIsRefusedByTheServerAndConfirmed()
		{
			Game.StartAsGuest();
			Open("@DiamondContent");
			// Counting beforehand lets the wait below look for exactly one new confirmation; the
			// Guid makes each receipt token unique.
			int confirmed = StandInStore.ConfirmedTransactions.Count;
			StandInStore.DeliverNextPurchaseForTest("token-" + Guid.NewGuid().ToString("N"));
			Game.Click("Pack0");
			Assert.Equal(Game.Text(1040), Answer());
			// The receipt is still confirmed to the store even though the server refuses it, and
			// no diamonds are added.
			Game.RunUntil(() => StandInStore.ConfirmedTransactions.Count == confirmed + 1, what: "the purchase confirmed");
			Assert.Equal(1000, Diamonds());
		}

		[Fact]
		public void CardTopUpComesBackUnpaid()
		{
			Game.StartAsGuest();
			Open("@DiamondContent");
			Game.Click("Tab1", "guiShop");
			Game.Click("Pack0");
			Type("serialInput", "10000123456");
			Type("codeInput", "abc123456789");
			Game.Click("Vt");
			Game.Click("OK");
			Assert.Equal(Game.Text(1041), Answer());
			Assert.Equal(1000, Diamonds());
		}

		[Fact]
		public void CardCashOutChargesThePackAndShowsTheCardInTheHistory()
		{
			Game.StartAsGuest();
			Open("@BtnCaOut");
			Game.Click("Pack0");
			Game.Click("Vn");
			Game.Click("OK");
			Assert.Equal(Game.Text(1032), Answer());
			Game.RunUntil(() => Game.Find("serial") != null, what: "the history row");
			// The history row shows the 10,000 card, and the balance falls from 1000 to 880, so
			// the first pack costs 120 diamonds.
			Assert.Equal(RENNETRAUtils.GetFormattedMoneyText(10000, true), Game.Label("amount"));
			Assert.Equal("cl_vn", Game.Find("provider").GetComponent<UISprite>().spriteName);
			Assert.Equal(880, Diamonds());
		}

		[Fact]
		public void CashOutOverTheDailyLimitShowsTheLimit()
		{
			// A limit of 5000 is below the first pack, so the request is refused with the limit
			// written as "5,000" and nothing is charged.
			Game.Configure(s => s.DailyCashOutLimit = 5000);
			try
			{
				Game.StartAsGuest();
				Open("@BtnCaOut");
				Game.Click("Pack0");
				Game.Click("OK");
				Assert.Equal(string.Format(Game.Text(1045), "5,000"), Answer());
				Assert.Equal(1000, Diamonds());
			}
			finally
			{
				Game.Configure(s => s.DailyCashOutLimit = 500000);
			}
		}

		[Fact]
		public void MomoCashOutChecksThePhoneNumberThenChargesThePack()
		{
			Game.StartAsGuest();
			Open("@BtnCaOut");
			Game.Click("Tab1", "guiShop");
			Game.Click("Pack0");
			// A five-digit number is refused with text 1105 and no charge, while the ten-digit
			// number below is accepted.
			Type("editPhoneNumber", "12345");
			Game.Click("BtnOK");
			Assert.Equal(Game.Text(1105), Answer());
			Assert.Equal(1000, Diamonds());

			Type("editPhoneNumber", "0912345678");
			Game.Click("BtnOK");
			Assert.Equal(Game.Text(1104), Answer());
			Game.RunUntil(() => Game.Find("serial") != null, what: "the history row");
			// The history shows the number grouped 3-3-4, and the balance goes from 1000 to 400,
			// so this pack costs 600.
			Assert.Equal("091 234 5678", Game.Label("code"));
			Assert.Equal(400, Diamonds());
		}

		[Fact]
		public void TransferCodeMadeFromDiamondsIsRedeemedOnceOnAnotherAccount()
		{
			Game.StartAsGuest();
			Open("@BtnTransferDiamond");
			Game.Click("Pack0");
			// The first box asks for confirmation and is answered with BtnYes; the second reports
			// the code, and the balance drops by 100.
			Assert.Equal(Game.Text(1113), Answer("BtnYes"));
			Assert.Equal(Game.Text(1114), Answer());
			Game.RunUntil(() => Game.Find("code") != null, what: "the code history");
			string code = Game.Label("code");
			Assert.Equal(900, Diamonds());

			// A second guest sign-in switches to another account, so Diamonds now reads the
			// redeemer's balance.
			Game.StartAsGuest();
			Open("@BtnTransferDiamond");
			Game.Click("Tab1", "guiShop");
			// The code is typed in lower case, so redemption must not depend on letter case.
			Type("codeInput", code.ToLowerInvariant());
			Game.Click("OK");
			Assert.Equal(string.Format(Game.Text(1116), 100), Answer());
			// The first redemption adds 100, taking the balance from 1000 to 1100; the second
			// click of OK is refused with TRANSFER_CODE_USED.
			Assert.Equal(1100, Diamonds());
			Game.Click("OK");
			Assert.Equal(Game.Text(RENNETRAStringConst.TRANSFER_CODE_USED), Answer());
		}

		[Fact]
		public void GiftCodeAddsDiamondsOnce()
		{
			// The coupon is entered in lower case on both passes: the first adds 50 and the second
			// fails, so the balance ends at 1050.
			Game.Configure(s => s.Coupons["SHOPTEST"] = 50);
			Game.StartAsGuest();
			for (int i = 0; i < 2; i++)
			{
				Commands.Run("show guiGiftCode");
				Type("input", "shoptest");
				Game.Click("BtnSubmit", "guiGiftCode");
				Assert.Equal(Game.Text(i == 0 ? RENNETRAStringConst.COUPON_SUCCESS : RENNETRAStringConst.COUPON_FAILED), Answer());
			}
			Assert.Equal(1050, Diamonds());
		}

		[Fact]
		public void WebsiteAndSupportLinksOpenTheirUrls()
		{
			Game.StartAsGuest();
			Open("@DiamondContent");
			Game.Click("@BtnWebsite");
			// The website address carries the access token and the android and googleplay
			// parameters. The phone and fanpage links are checked right after their clicks, with
			// no wait.
			Game.RunUntil(() => Application.LastOpenedURL != null, what: "the website");
			RENNETRASystem system = SingletonMono<RENNETRASystem>.instance;
			Assert.Equal(system.GameWebsite + "?app_code=rennetra&access_token=" + SingletonMono<RENNETRAUserAuthenticator>.instance.AccessToken
				+ "&platform=android&ref=googleplay", Application.LastOpenedURL);
			Game.Click("@BtnPhone");
			Assert.Equal("tel:" + system.SupportPhoneNumber, Application.LastOpenedURL);
			Game.Click("@BtnFanpage");
			Assert.Equal(system.FacebookFanpage, Application.LastOpenedURL);
		}
	}
}
