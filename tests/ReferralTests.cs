using System;
using System.Linq;
using Facebook.Unity;
using RENNETRA.Server;
using RENNETRA.UI;
using Xunit;

namespace RENNETRA.Tests
{
	/// <summary>
	/// The referrer button and dialog: registering a referrer, the list, status and help tabs,
	/// inviting Facebook friends and the referral carried by an incoming invite.
	/// </summary>
	public class ReferralTests
	{
		private static int fbUsers;

		/// <summary>A Facebook player new to the server; from the login scene to the main menu.</summary>
		private static Account LoginWithFacebook(string userId = null)
		{
			// Without an argument each call gets a new id, "31001" then "31002" and so on. The
			// counter is static, so ids stay distinct across the tests of this class, and each
			// call makes a new server account.
			FB.StandInUserId = userId ?? "3100" + (++fbUsers);
			Game.Start();
			Game.WaitForScene(RENNETRAScene.Login);
			Game.Click("@BtnLoginFacebook");
			Game.WaitForScene(RENNETRAScene.MainMenu);
			return Game.Account(SingletonMono<RENNETRAUserAuthenticator>.instance.UserName);
		}

		private static Account NewPlayer()
		{
			// Direct writes to the server state in this class all hold its lock.
			lock (Game.Server.State.Lock)
			{
				return Game.Server.State.CreateAccount("guest_");
			}
		}

		/// <summary>A new player registered under the referrer, as the register endpoint does it.</summary>
		private static Account Referred(Account referrer)
		{
			lock (Game.Server.State.Lock)
			{
				Account a = Game.Server.State.CreateAccount("guest_");
				a.Referrer = referrer;
				// One reward of 100 at 10 percent. The list tab later expects exactly "100" and
				// "10%".
				referrer.ReferralRewards.Add(new ReferralReward { From = a, Reward = 100, Percent = 10, Time = DateTime.UtcNow });
				return a;
			}
		}

		private static void OpenDialog()
		{
			Game.RunUntil(() => Game.Find("BtnReferrer") != null, what: "the referrer button");
			Game.Click("BtnReferrer");
			// The code label can exist before it is filled, so the wait is for non-empty text.
			Game.RunUntil(() => Game.Find("myCode") != null && Game.Label("myCode") != "", what: "the info tab");
		}

		private static void Register(string code)
		{
			// Types into the codeInput field, then presses the dialog's OK.
			Game.Command("type codeInput " + code);
			Game.Click("OK");
		}

		[Fact]
		public void ReferrerButtonShowsTheWaitingRewardsAndOpensTheDialog()
		{
			Account me = LoginWithFacebook();
			// The reward is added after login, so Restart is needed for the menu to show it. The
			// badge shows "1" on a blue background.
			Referred(me);
			Game.Restart();
			Game.WaitForScene(RENNETRAScene.MainMenu);
			Game.RunUntil(() => BCDXUIReferrerHUD.instance != null && BCDXUIReferrerHUD.instance.notifyContainer.activeInHierarchy, what: "the badge");
			BCDXUIReferrerHUD hud = BCDXUIReferrerHUD.instance;

			Assert.Equal("1", hud.rewardAmount.text);
			Assert.Equal("btnBlue2", hud.background.spriteName);
			OpenDialog();
			Assert.Equal(me.ReferralCode, Game.Label("myCode"));
		}

		[Fact]
		public void ReferrerButtonIsGreyedForAGuestAndHiddenWhenCensoring()
		{
			Game.StartAsGuest();
			Game.RunUntil(() => Game.Find("BtnReferrer") != null, what: "the referrer button");
			Assert.Equal("btnGrey", BCDXUIReferrerHUD.instance.background.spriteName);
			Game.Click("BtnReferrer");
			// A guest gets a grey button, and clicking it only shows text 1155. With
			// Boot.Censoring on, the next start builds no button at all.
			Assert.Equal(Game.Text(1155), Game.Message());

			lock (Game.Server.State.Lock)
			{
				Game.Server.State.Boot.Censoring = true;
			}
			try
			{
				Game.StartAsGuest();
				Game.RunFor(2);
				Assert.Null(Game.Find("BtnReferrer"));
			}
			finally
			{
				lock (Game.Server.State.Lock)
				{
					Game.Server.State.Boot.Censoring = false;
				}
			}
		}

		[Fact]
		public void InfoTabRegistersAReferrerAndShowsTheServersRefusal()
		{
			Account referrer = NewPlayer(), other = NewPlayer();
			Account me = LoginWithFacebook();
			OpenDialog();
			Assert.NotNull(Game.Find("codeInputContainer"));

			Register("AB12");
			// "AB12" is refused with text 1131 at once, with no wait for the server. A lower-case
			// copy of a real code is accepted, so codes match regardless of case.
			Assert.Equal(Game.Text(1131), Game.Message());
			Game.Click("BtnOk");

			Register(referrer.ReferralCode.ToLowerInvariant());
			Game.RunUntil(() => Game.Find("referrerContainer") != null, what: "the referrer");
			Assert.Equal(referrer.DisplayName, Game.Label("referrerName"));
			Assert.Same(referrer, me.Referrer);

			Game.Click("BtnChangeCode");
			Register(other.ReferralCode);
			// Changing the code asks for confirmation with text 1145. The server then refuses with
			// 1133 and the first referrer stays.
			Assert.Equal(Game.Text(1145), Game.Message());
			Game.Click("BtnOk");
			Game.RunUntil(() => Game.Message() == Game.Text(1133), what: "the refusal");
			Assert.Same(referrer, me.Referrer);
		}

		[Fact]
		public void OwnCodeAndAPlayerIReferredAreRefusedAsReferrers()
		{
			Account me = LoginWithFacebook();
			Account mine = Referred(me);
			OpenDialog();

			Register(me.ReferralCode);
			Game.RunUntil(() => Game.Message() != null, what: "the refusal");
			// Registering your own code is refused with text 1132, and the code of a player you
			// referred with 1137. Referrer stays null.
			Assert.Equal(Game.Text(1132), Game.Message());
			Game.Click("BtnOk");

			Register(mine.ReferralCode);
			Game.RunUntil(() => Game.Message() != null, what: "the refusal");
			Assert.Equal(Game.Text(1137), Game.Message());
			Assert.Null(me.Referrer);
		}

		[Fact]
		public void ListStatusAndHelpTabsShowTheServersRows()
		{
			Account me = LoginWithFacebook();
			Account friend = Referred(me);
			// The balance is read before the dialog opens. After the list tab shows the reward
			// row, the server has credited exactly the 100 once.
			int diamonds = me.Diamond;
			OpenDialog();

			Game.Click("Tab2");
			Game.RunUntil(() => Game.Find("Row0") != null, what: "the status rows");
			BCDXUIReferrerStatusItem status = Game.Find("Row0").GetComponent<BCDXUIReferrerStatusItem>();
			Assert.Equal(friend.DisplayName, status.name.text);
			Assert.Equal("1", status.count.text);

			Game.Click("Tab1");
			Game.RunUntil(() => Game.Find("Row0") != null && Game.Find("Row0").GetComponent<BCDXUIReferralItem>() != null, what: "the list rows");
			BCDXUIReferralItem row = Game.Find("Row0").GetComponent<BCDXUIReferralItem>();
			Assert.Equal(friend.DisplayName, row.name.text);
			Assert.Equal("100", row.count.text);
			Assert.Equal("10%", row.percent.text);
			Assert.Equal(diamonds + 100, me.Diamond);

			Game.Click("Tab3");
			BCDXUIReferrer dialog = RENNETRAGuiManager.instance.guiReferrer;
			Game.RunUntil(() => dialog.help.message.gameObject.activeSelf, what: "the help text");
			// The help text is Game.Text(1143) formatted with these eight values, and the title
			// becomes text 1154.
			Assert.Equal(string.Format(Game.Text(1143), "1", "10", "2 - 4", "5", "5 - 9", "3", "10", "1"), dialog.help.message.text);
			Assert.Equal(Game.Text(1154), dialog.title.text);
		}

		[Fact]
		public void InviteFriendsSendsOneAppRequestWithMyCode()
		{
			Account me = LoginWithFacebook();
			OpenDialog();
			Game.Click("BtnInviteFriends");
			Func<InvitableFriendItem[]> shown = () => UnityEngine.Object.FindObjectsOfType<InvitableFriendItem>()
				.Where(i => i.User != null && i.gameObject.activeInHierarchy && Math.Abs(i.transform.parent.localPosition.x) < 1).ToArray();
			Game.RunUntil(() => shown().Length == 8 && Game.Find("@BtnNext") != null, what: "the first page");
			Assert.Equal("Felix", shown()[0].User.FirstName);

			Game.Click("@BtnNext");
			Game.RunUntil(() => shown().Length == 8 && shown()[0].User.FirstName != "Felix", what: "the second page");
			InvitableFriendItem untick = shown()[0];
			// Unticking one friend on the second page leaves 23 in the single app request. The
			// request's data carries my referral code as JSON.
			UICamera.Click(untick.gameObject);
			Game.Click("@BtnInvite");
			Game.RunUntil(() => Game.Message() != null, what: "the result");

			Assert.Equal(Game.Text(1168), Game.Message());
			StandInAppRequest sent = Assert.Single(FB.StandInSentRequests);
			Assert.Equal(23, sent.To.Count);
			Assert.DoesNotContain(untick.User.Id, sent.To);
			Assert.Equal("{\"referral\":\"" + me.ReferralCode + "\"}", sent.Data);
			Assert.Equal(Game.Text(RENNETRAStringConst.GAME_REQUEST_MESSAGE), sent.Message);
			Assert.Equal(Game.Text(RENNETRAStringConst.GAME_REQUEST_TITLE), sent.Title);
		}

		[Fact]
		public void AnInvitedFriendsFacebookLoginRegistersTheInviter()
		{
			Account inviter = LoginWithFacebook();
			OpenDialog();
			Game.Click("BtnInviteFriends");
			Game.RunUntil(() => UnityEngine.Object.FindObjectsOfType<InvitableFriendItem>().Any(i => i.User != null), what: "the friends");
			Game.Click("@BtnInvite");
			Game.RunUntil(() => Game.Message() != null, what: "the result");
			try
			{
				// Felix, an invited friend, on a fresh device.
				Account friend = LoginWithFacebook("200006");
				// Logging in as that invited id makes the server set the inviter as the friend's
				// referrer and add one reward for it.
				Game.RunUntil(() => friend.Referrer != null, what: "the referrer");
				Assert.Same(inviter, friend.Referrer);
				Assert.Single(inviter.ReferralRewards);
			}
			finally
			{
				FB.StandInUserId = "100001";
			}
		}
	}
}
