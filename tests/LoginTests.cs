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
			Game.RunUntil(() => RENNETRAGameClient.instance.MySelf != null && RENNETRAGameClient.instance.MySelf.Coins == 1000, what: "coins");
		}

		[Fact]
		public void SavedProfileLogsInSilentlyOnTheNextStart()
		{
			Game.StartAsGuest();
			string username = SingletonMono<RENNETRAUserAuthenticator>.instance.UserName;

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
			FB.StandInNextLogin = StandInLoginOutcome.Cancel;
			Game.Click("@BtnLoginFacebook");
			Game.RunUntil(() => Game.Message() != null, what: "the error message");

			Assert.Equal(ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.FACEBOOK_AUTHENTICATION_FAILED), Game.Message());
			Assert.Equal(RENNETRAScene.Login, Game.Scene);
			Assert.Null(SingletonMono<RENNETRAUserAuthenticator>.instance.FindProfile(RENNETRAUserAuthMethod.Facebook));
		}
	}
}
