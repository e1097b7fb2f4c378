/*
 * Checks the client's login paths against the test server: play now as a guest, Facebook through
 * the FB fields the tests set, and silent login of a saved profile after Game.Restart. It also
 * covers the guest switch in the app manifest, clock sync with the server, and what follows a
 * kick.
 */
using Facebook.Unity;
using Xunit;

namespace RENNETRA.Tests
{
	/// <summary>
	/// Guest and Facebook login from the login scene, and the silent login of a saved profile.
	/// </summary>
	public class LoginTests
	{
		[Fact]
		public void PlayNowCreatesAGuestAndLogsInToTheGameServer()
		{
			Game.StartAsGuest();

			RENNETRAUserAuthenticator auth = SingletonMono<RENNETRAUserAuthenticator>.instance;
			Assert.True(auth.IsGameClientAuthenticated());
			Assert.Equal(RENNETRAUserAuthMethod.Guest, auth.ActiveMethod);
			Assert.True(Game.Account(auth.UserName).IsGuest);
			// 1000 is the starting balance of a new account, as the other test files also expect.
			Game.RunUntil(() => RENNETRAGameClient.instance.MySelf != null && RENNETRAGameClient.instance.MySelf.Coins == 1000, what: "coins");
		}

		[Fact]
		public void SavedProfileLogsInSilentlyOnTheNextStart()
		{
			Game.StartAsGuest();
			string username = SingletonMono<RENNETRAUserAuthenticator>.instance.UserName;

			// Restarting keeps the saved profile. The same user comes back authenticated without
			// any click.
			Game.Restart();
			Game.WaitForScene(RENNETRAScene.MainMenu);

			Assert.Equal(username, SingletonMono<RENNETRAUserAuthenticator>.instance.UserName);
			Assert.True(SingletonMono<RENNETRAUserAuthenticator>.instance.IsGameClientAuthenticated());
		}

		[Fact]
		public void FacebookLoginLinksTheFacebookAccount()
		{
			Game.Start();
			Game.WaitForScene(RENNETRAScene.Login);
			Game.Click("@BtnLoginFacebook");
			Game.WaitForScene(RENNETRAScene.MainMenu);

			RENNETRAUserAuthenticator auth = SingletonMono<RENNETRAUserAuthenticator>.instance;
			Assert.Equal(RENNETRAUserAuthMethod.Facebook, auth.ActiveMethod);
			Assert.Equal(FB.StandInUserId, Game.Account(auth.UserName).FacebookId);
		}

		[Fact]
		public void CancelledFacebookLoginShowsTheErrorAndStaysOnTheLoginScene()
		{
			Game.Start();
			Game.WaitForScene(RENNETRAScene.Login);
			// Set before the click, so the very next Facebook login ends cancelled. The error
			// follows, the login scene stays, and no Facebook profile is saved.
			FB.StandInNextLogin = StandInLoginOutcome.Cancel;
			Game.Click("@BtnLoginFacebook");
			Game.RunUntil(() => Game.Message() != null, what: "the error message");

			Assert.Equal(ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.FACEBOOK_AUTHENTICATION_FAILED), Game.Message());
			Assert.Equal(RENNETRAScene.Login, Game.Scene);
			Assert.Null(SingletonMono<RENNETRAUserAuthenticator>.instance.FindProfile(RENNETRAUserAuthMethod.Facebook));
		}

		[Fact]
		public void WithGuestsOffTheManifestHidesPlayNowAndRefusesIt()
		{
			string manifest = System.IO.Path.Combine(UnityEngine.Resources.RootPath, "RENNETRA", "AppManifest.json");
			string original = System.IO.File.ReadAllText(manifest);
			System.Reflection.FieldInfo cached = typeof(RENNETRA.Build.ThisAppManifest).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			// Rewrites the shipped manifest in place. Replace needs the exact text
			// "enableGuestAccount":true; with other spacing nothing changes and the checks below
			// would fail. finally writes the original back.
			System.IO.File.WriteAllText(manifest, original.Replace("\"enableGuestAccount\":true", "\"enableGuestAccount\":false"));
			// The private static _instance is set to null after each write, here and in finally,
			// so no instance read before the write is held.
			cached.SetValue(null, null);
			try
			{
				Game.Start();
				Game.WaitForScene(RENNETRAScene.Login);
				Assert.Null(Game.Find("@BtnPlayNow"));
				// The button is hidden, so OnPlayNow is called directly. One second later the
				// scene must still be Login, with no guest profile saved.
				UnityEngine.Object.FindObjectOfType<RENNETRALoginPanel>().OnPlayNow();
				Game.RunFor(1f);
				Assert.Equal(RENNETRAScene.Login, Game.Scene);
				Assert.Null(SingletonMono<RENNETRAUserAuthenticator>.instance.FindProfile(RENNETRAUserAuthMethod.Guest));
			}
			finally
			{
				System.IO.File.WriteAllText(manifest, original);
				cached.SetValue(null, null);
			}
		}

		[Fact]
		public void GameServerClockFollowsTheServerAndALostConnectionTellsItsReason()
		{
			Game.StartAsGuest();
			RENNETRAGameClient client = RENNETRAGameClient.instance;
			// The client's NetworkTime must come within 0.3 of the server's State.Now.
			Game.RunUntil(() => System.Math.Abs(client.NetworkTime - Game.Server.State.Now) < 0.3, what: "the clock sync");

			// The kick is sent with reason "idle", while the client is expected to record
			// "Timeout", end Disconnected and drop MySelf.
			Game.Server.Kick(SingletonMono<RENNETRAUserAuthenticator>.instance.UserName, "idle");
			Game.RunUntil(() => SingletonMono<RENNETRASystem>.instance.LastDisconnectReason == "Timeout", what: "the lost connection");
			Assert.Equal(NetClientSFS.Status.Disconnected, client.Status);
			Assert.Null(client.MySelf);
		}

		[Fact]
		public void AfterALostConnectionTheMenuLogsInToTheGameServerAgain()
		{
			Game.StartAsGuest();
			Game.Click("@BtnFreeMode");
			Game.WaitForScene(RENNETRAScene.FreeMode);
			// A kick in the middle of free mode sends the client back to the main menu, which logs
			// in to the game server again by itself.
			Game.Server.Kick(Game.Me, "idle");
			Game.WaitForScene(RENNETRAScene.MainMenu);
			Game.RunUntil(() => SingletonMono<RENNETRAUserAuthenticator>.instance.IsGameClientAuthenticated(), what: "the game-server login");
		}
	}
}
