/*
 * Covers the main menu and its dialogs. Server settings (Config.Feature, Boot, messages, jackpot,
 * bans) are changed through Game.Configure, and Game.StartAsGuest runs again so the menu reads
 * them. Game.ResetServer in finally undoes those settings. Shown reads the digits a spinning
 * counter displays, and GameplayTests uses it too.
 */
using System.Linq;
using RENNETRA.Server;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace RENNETRA.Tests
{
	/// <summary>
	/// The main menu and its dialogs: balances and switches, ban check, messages, ranking, help,
	/// display name, profile widget, kick, jackpot, bet invitations, trial gold, network status.
	/// </summary>
	public class MainMenuTests
	{
		private static bool Active(string name)
		{
			// True when Game.Find returns an object for that name.
			return Game.Find(name) != null;
		}

		[Fact]
		public void MenuShowsBalancesAndOnlyTheButtonsTheSwitchesAllow()
		{
			Game.StartAsGuest();
			Game.RunFor(1f);
			Assert.Equal("1,000", Game.Label("diamondLabel"));
			// With the default settings all four buttons are present.
			Assert.True(Active("@BtnVSMode") && Active("@CaExc") && Active("@TransDmd") && Active("@BtnTrialMode"));

			Game.Configure(s =>
			{
				s.Config.Feature["BetMode"] = false;
				s.Config.Feature["CardCashOut"] = false;
				s.Config.Feature["TrialMode"] = false;
				s.Boot.UpdateVersion = "9.9.9";
			});
			try
			{
				// A second start is needed so the menu is built with BetMode, CardCashOut and
				// TrialMode off. Their buttons vanish, while @TransDmd has no switch here and
				// stays.
				Game.StartAsGuest();
				Game.RunFor(1f);
				Assert.False(Active("@BtnVSMode") || Active("@CaExc") || Active("@BtnTrialMode"));
				Assert.True(Active("@TransDmd"));
				Assert.Contains("9.9.9", Game.Label("@UpdateVersionLabel"));
			}
			finally
			{
				Game.ResetServer();
			}
		}

		[Fact]
		public void ForcedUpdateBlocksTheMenuAndOpensTheLink()
		{
			Game.Configure(s =>
			{
				s.Boot.UpdateVersion = "9.9.9";
				s.Boot.UpdateLink = "http://127.0.0.1/update";
				s.Boot.ForceUpdate = true;
			});
			try
			{
				Game.StartAsGuest();
				Assert.Equal(Game.Text(1020), Game.Message());
				// OK opens the update link, but the same message is shown again, so the menu stays
				// blocked.
				Game.Click("BtnOk");
				Game.RunFor(0.2f);
				Assert.Equal("http://127.0.0.1/update", Application.LastOpenedURL);
				Assert.Equal(Game.Text(1020), Game.Message());
			}
			finally
			{
				Game.ResetServer();
			}
		}

		[Fact]
		public void BannedAccountReportsAndTheGameExits()
		{
			Facebook.Unity.FB.StandInUserId = "100777";
			// The server bans "fb:" followed by the Facebook id, so the id set above is the one
			// that gets refused.
			Game.Configure(s => s.BannedNames.Add("fb:100777"));
			try
			{
				Game.Start();
				Facebook.Unity.FB.StandInUserId = "100777";
				Game.WaitForScene(RENNETRAScene.Login);
				Game.Click("@BtnLoginFacebook");
				Game.WaitForScene(RENNETRAScene.MainMenu);
				Game.RunUntil(() => Game.Message() != null && Game.Message().EndsWith(Game.Text(1097)), what: "the ban dialog");
				Game.Click("BtnYes");
				Game.RunFor(0.2f);
				// A too-short subject is refused with text 1112 and nothing is sent. Only the
				// longer subject and content reach the server, which stores exactly one report. OK
				// then quits the app.
				Game.Command("type subject short");
				Game.Click("BtnSend", "guiReport");
				Game.RunFor(0.2f);
				Assert.Equal(Game.Text(1112), Game.Message());
				Game.Click("BtnOk");
				Game.Command("type subject Why am I locked");
				Game.Command("type content I only played fair games");
				Game.Click("BtnSend", "guiReport");
				Game.RunUntil(() => Game.Message() == Game.Text(1095), what: "the report sent");
				Assert.Single(Game.Account(SingletonMono<RENNETRAUserAuthenticator>.instance.UserName).Reports);
				Game.Click("BtnOk");
				Game.RunFor(0.2f);
				Assert.True(Application.HasQuit);
			}
			finally
			{
				// Puts back the Facebook id that the other tests log in with.
				Facebook.Unity.FB.StandInUserId = "100001";
				Game.ResetServer();
			}
		}

		[Fact]
		public void MessagesShowOneByOneLowBalanceFirstAndAreAcknowledged()
		{
			Game.Configure(s =>
			{
				s.WelcomeMessages.Add((0, "Welcome"));
				// The low-balance message is added second but shown first, and only one dialog is
				// open at a time. The account's server list empties once both are acknowledged.
				s.WelcomeMessages.Add(((int)BCDXAPIMessageType.LOW_BALANCE_REBUY, "Top up"));
			});
			try
			{
				Game.StartAsGuest();
				Game.RunUntil(() => Game.Message() != null, what: "a message");
				Game.RunFor(1.5f);
				Assert.Single(Object.FindObjectsOfType<BCDXGUIMessageDialog>());
				Assert.Equal("Top up", Game.Message());
				Game.Click("BtnOk");
				Game.RunUntil(() => Game.Message() == "Welcome", what: "the second message");
				Game.Click("BtnOk");
				Game.RunUntil(() => Game.Message() == null, what: "no more messages");
				Game.RunUntil(() => Game.Account(SingletonMono<RENNETRAUserAuthenticator>.instance.UserName).Messages.Count == 0, what: "the messages acknowledged");
			}
			finally
			{
				Game.ResetServer();
			}
		}

		[Fact]
		public void RankingListsTopPlayersWithMedalsAndTheAnonymousName()
		{
			Game.StartAsGuest();
			Game.Configure(s =>
			{
				// All existing winnings are zeroed so the four new accounts fill the top rows.
				// Each gets won + 1,000,000, so the first has 1,000,900.
				foreach (Account a in s.Accounts.Values)
					a.JackpotWon = 0;
				foreach (var (name, won, avatar) in new[] { ("Ann", 900, "http://127.0.0.1:9/a.png"), ("Bob", 700, null), ("Cid", 500, null), ("Dan", 300, null) })
				{
					Account a = s.CreateAccount("rank_");
					a.DisplayName = name;
					a.JackpotWon = won + 1000000;
					a.Avatar = avatar;
				}
			});
			Game.Click("@BtnRanking");
			Game.RunUntil(() => Game.Find("list") != null, what: "the ranking list");
			// Only active rows count, in the order the list holds them. Row 1 must show
			// Game.Text(1082) instead of its name, and row 3 has no medal.
			BCDXUIRankingItem[] rows = Game.Find("list").GetComponentsInChildren<BCDXUIRankingItem>().Where(r => r.gameObject.activeSelf).ToArray();
			Assert.Equal(Game.Text(1080), Game.Label("title"));
			Assert.Equal("[FFC828FF]Ann", rows[0].name.text);
			Assert.Equal("iconMedal1", rows[0].rankingIcon.spriteName);
			Assert.Equal("[FFC828FF]" + Game.Text(1082), rows[1].name.text);
			Assert.False(rows[3].rankingIcon.enabled);
		}

		[Fact]
		public void HelpShowsFishPricesAndTheDisplayNameNeedsAName()
		{
			Game.StartAsGuest();
			Game.Command("show guiHelp");
			Game.RunFor(0.1f);
			// The help page shows fish 3's price from the client config with a leading "+".
			Assert.Equal("+" + RENNETRAConfigManager.configFish.GetFishByID(3).price, Game.Label("@FishPrice3"));

			Game.Command("show guiUserDisplayName");
			// Typing nothing and submitting shows text 1015 and keeps the panel. A real name
			// closes it and is saved as the server's DisplayName.
			Game.Command("type input");
			Game.Click("BtnSubmit", "guiUserDisplayName");
			Game.RunFor(0.2f);
			Assert.Equal(Game.Text(1015), Game.Label("validationStatus"));
			Game.Command("type input Captain Fish");
			Game.Click("BtnSubmit", "guiUserDisplayName");
			Game.RunUntil(() => Game.Find("guiUserDisplayName") == null, what: "the panel closing");
			Assert.Equal("Captain Fish", Game.Account(SingletonMono<RENNETRAUserAuthenticator>.instance.UserName).DisplayName);
		}

		[Fact]
		public void ProfileWidgetLinksFacebookToTheGuestAndUnlinksBackToLogin()
		{
			// Clears every FacebookId so the test's Facebook user is linked to no account before
			// the link.
			Game.Configure(s => s.Accounts.Values.ToList().ForEach(a => a.FacebookId = null));
			Game.StartAsGuest();
			string guest = Game.Me;
			Game.Command("show guiGiftCode");
			Game.Command("type input GIFT100");
			Game.Click("BtnSubmit", "guiGiftCode");
			Game.RunUntil(() => Game.Message() == Game.Text(RENNETRAStringConst.COUPON_SUCCESS), what: "the gift");
			Game.Click("BtnOk");
			Game.Click("BtnFacebook", "@ProfilesContent");
			Game.RunUntil(() => SingletonMono<RENNETRAUserAuthenticator>.instance.ActiveMethod == RENNETRAUserAuthMethod.Facebook
				&& SingletonMono<RENNETRAUserAuthenticator>.instance.IsGameClientAuthenticated(), what: "the Facebook login");
			Assert.Equal(guest, Game.Me);
			// Game.Me is unchanged and the balance is 1000 plus the gift's 100. Linking therefore
			// kept the guest account. A second BtnFacebook asks to unlink and leads back to login.
			Assert.Equal(1100, Game.Account(guest).Diamond);
			Game.Click("BtnFacebook", "@ProfilesContent");
			Game.RunFor(0.2f);
			Assert.Equal(Game.Text(1181), Game.Message());
			Game.Click("BtnYes");
			Game.WaitForScene(RENNETRAScene.Login);
			Assert.Null(SingletonMono<RENNETRAUserAuthenticator>.instance.FindProfile(RENNETRAUserAuthMethod.Facebook));
		}

		[Fact]
		public void SecondLoginElsewhereKicksWithTheAlertAndExits()
		{
			Game.StartAsGuest();
			Game.RunFor(0.5f);
			Assert.Equal("iconConnectionGood", Game.Find("@NetworkStatus").GetComponentInChildren<UISprite>().spriteName);
			// A second connection with the same access token kicks this client. The network icon
			// turns bad, and OK quits.
			OtherPlayer elsewhere = new OtherPlayer(SingletonMono<RENNETRAUserAuthenticator>.instance.AccessToken);
			Game.RunUntil(() => Game.Message() == Game.Text(1079), what: "the kick alert");
			Assert.Equal("iconConnectionBad", Game.Find("@NetworkStatus").GetComponentInChildren<UISprite>().spriteName);
			Game.Click("BtnOk");
			Game.RunFor(0.2f);
			Assert.True(Application.HasQuit);
			elsewhere.Disconnect();
		}

		[Fact]
		public void JackpotCounterRollsToTheServersPrize()
		{
			Game.Configure(s => s.Jackpot = 2345678);
			Game.StartAsGuest();
			BCDXUISpinningBar bar = Game.Find("@JackpotContent").GetComponentInChildren<BCDXUISpinningBar>();
			Game.RunUntil(() => Shown(bar) == "2345678", what: "the jackpot value");

			// The next pass rolls up again from just below the prize.
			System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
			// Runs for eight real seconds in 0.05 second steps. Every shown value must stay above
			// 2,335,678, which is the prize minus 10,000.
			while (clock.Elapsed.TotalSeconds < 8)
			{
				Game.RunFor(0.05f);
				string shown = Shown(bar);
				Assert.True(int.Parse(shown) > 2345678 - 10000, "the counter shows " + shown);
			}

			// A prize past eight digits shows the largest eight-digit value.
			Game.Configure(s => s.Jackpot = 1234567890);
			try
			{
				Game.RunUntil(() => Shown(bar) == "99999999", what: "the largest value");
			}
			finally
			{
				Game.Configure(s => s.Jackpot = 2345678);
			}
		}

		/// <summary>The digits a counter shows, hidden panel or not.</summary>
		internal static string Shown(BCDXUISpinningBar bar)
		{
			// The search includes inactive children but keeps only digit objects that are active
			// themselves. It takes the first character of each digit's first label in child order,
			// so seven active digits showing 2,3,4,5,6,7,8 give "2345678".
			return string.Concat(bar.gameObject.GetComponentsInChildren<BCDXUISpinningDigit>(true).Where(d => d.gameObject.activeSelf)
				.Select(d => d.gameObject.GetComponentsInChildren<UILabel>(true)[0].text[0]));
		}

		[Fact]
		public void AcceptedBetInvitationStartsVSModeWithItsStake()
		{
			Game.StartAsGuest();
			Account other = null;
			Game.Configure(s =>
			{
				other = s.CreateAccount("guest_");
				s.IssueTokens(other);
			});
			OtherPlayer waiting = new OtherPlayer(other.AccessToken);
			ISFSObject stake = SFSObject.NewInstance();
			stake.PutInt("A", 20);
			// The waiting player offers a stake of 20 through RFB. Once the invitation is
			// accepted, AcceptedBetRate is 20 right away, before the scene changes to VS mode.
			waiting.Send("RFB", stake);
			Game.RunUntil(() => SingletonMono<RENNETRABetInviter>.instance.CurrentInviteBetRate == 20, what: "the invitation");
			Game.Click("@BetInvitation");
			Game.RunFor(0.2f);
			Assert.Contains("20", Game.Label("message"));
			Game.Click("BtnOk", "guiBetInviter");
			Assert.Equal(20, SingletonMono<RENNETRABetInviter>.instance.AcceptedBetRate);
			Game.RunUntil(() => Game.Scene == RENNETRAScene.VSMode, what: "VS mode");
			waiting.Disconnect();
		}

		[Fact]
		public void TrialButtonCollectsTheGiftSchedulesTheReminderOrRefuses()
		{
			Game.StartAsGuest();
			// The first click collects the daily gift, text 1162 formatted with 1000, and sets the
			// server's TrialGold to 1000.
			Game.Click("@BtnTrialMode");
			Game.RunUntil(() => Game.Message() != null, what: "the gift message");
			Assert.Equal(string.Format(Game.Text(1162), 1000), Game.Message());
			Game.Click("BtnOk");
			Game.RunUntil(() => Game.Scene == RENNETRAScene.FreeMode, what: "trial mode");
			Assert.Equal(RENNETRAGameMode.Trial, SingletonMono<RENNETRASystem>.instance.CurrentGameMode);
			string username = SingletonMono<RENNETRAUserAuthenticator>.instance.UserName;
			Assert.Equal(1000, Game.Account(username).TrialGold);

			SceneManagerLoad(RENNETRAScene.MainMenu);
			// The second click goes straight to trial mode, schedules notification 1001 and gives
			// no new gold.
			Game.Click("@BtnTrialMode");
			Game.RunUntil(() => Game.Scene == RENNETRAScene.FreeMode, what: "trial mode again");
			Assert.Contains(NotificationBinding.Scheduled, n => n.Id == 1001);
			Assert.Equal(1000, Game.Account(username).TrialGold);

			Game.Configure(s => s.Config.Feature["TrialMode"] = false);
			try
			{
				SceneManagerLoad(RENNETRAScene.MainMenu);
				// With TrialMode turned off on the server, the click is refused with
				// FEATURE_DISABLED and the menu stays. The menu is not restarted first.
				Game.Click("@BtnTrialMode");
				Game.RunUntil(() => Game.Message() != null, what: "the refusal");
				Assert.Equal(Game.Text(RENNETRAStringConst.FEATURE_DISABLED), Game.Message());
				Assert.Equal(RENNETRAScene.MainMenu, Game.Scene);
			}
			finally
			{
				Game.ResetServer();
			}
		}

		private static void SceneManagerLoad(string scene)
		{
			// Loads the scene directly, skipping the in-game back path, then waits for it.
			UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
			Game.WaitForScene(scene);
		}
	}
}
