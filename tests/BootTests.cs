using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

namespace RENNETRA.Tests
{
	/// <summary>
	/// The splash scene's boot: bootstrap, app config, config tables, game world, then the login scene.
	/// </summary>
	public class BootTests
	{
		[Fact]
		public void FreshDeviceBootsToLoginWithServerSettingsAndData()
		{
			Game.Start();
			Game.WaitForScene(RENNETRAScene.Login);

			RENNETRASystem system = SingletonMono<RENNETRASystem>.instance;
			Assert.Equal(Game.Server.Sfs.Port, system.GameServerPort);
			Assert.Equal(6, RENNETRAConfigManager.configFish.Records.Count);
			Assert.Equal(2, RENNETRAConfigManager.configFish.GetFishByID(1).price);
			Assert.NotEmpty(SingletonMono<RENNETRAConfigManager>.instance.ConfigGameWorld.routeGroups);
			// A fresh device has no saved login, so the boot stops at the login scene with no
			// authenticated client.
			Assert.False(SingletonMono<RENNETRAUserAuthenticator>.instance.IsGameClientAuthenticated());
		}

		[Fact]
		public void DownloadedDataIsCachedForTheNextStartAndABrokenTableWipesTheCacheAndExits()
		{
			Game.Configure(s =>
			{
				// Naming new file versions makes the client download them instead of using the
				// bundled defaults; the fish rows read as id, name, price, so fish 1 costs 7.
				s.Config.ConfigFish = "ConfigFish_v2.txt";
				s.Config.ConfigGameWorld = "gameworld_v2.bytes";
				s.Files["ConfigFish_v2.txt"] = Encoding.UTF8.GetBytes("1,Fish01,7\n2,Fish02,3\n");
			});
			try
			{
				Game.Start();
				Game.WaitForScene(RENNETRAScene.Login);
				Assert.Equal(7, RENNETRAConfigManager.configFish.GetFishByID(1).price);
				Assert.True(RENNETRAFileUtil.ExistsPersistent("RENNETRA/Config/gameworld_v2.bytes"));
				Assert.NotEmpty(SingletonMono<RENNETRAConfigManager>.instance.ConfigGameWorld.routeGroups);

				// The server's file changes, but the config still names ConfigFish_v2.txt, so the
				// restarted client keeps its cached copy and the price stays 7, not 9.
				Game.Configure(s => s.Files["ConfigFish_v2.txt"] = Encoding.UTF8.GetBytes("1,Fish01,9\n"));
				Game.Restart();
				Game.WaitForScene(RENNETRAScene.Login);
				Assert.Equal(7, RENNETRAConfigManager.configFish.GetFishByID(1).price);

				Game.Configure(s =>
				{
					s.Config.ConfigFish = "ConfigFish_v3.txt";
					// This row has only two fields where three are expected, so the table fails to
					// parse; the client shows message 1066, deletes the cached v2 file, and quits
					// when OK is clicked.
					s.Files["ConfigFish_v3.txt"] = Encoding.UTF8.GetBytes("1,Fish01\n");
				});
				Game.Restart();
				Game.RunUntil(() => Game.Message() == Game.Text(1066), what: "the broken-data message");
				Assert.False(RENNETRAFileUtil.ExistsPersistent("RENNETRA/Config/ConfigFish_v2.txt"));
				Game.Click("BtnOk");
				Game.RunFor(0.2f);
				Assert.True(Application.HasQuit);
			}
			finally
			{
				// Runs even when an assert fails, so the changed file names and Files entries do
				// not leak into later tests.
				Game.ResetServer();
			}
		}

		[Fact]
		public void AppConfigSetsBetRatesCommissionBetItemsAndFeatures()
		{
			Game.Configure(s =>
			{
				s.Config.BetRates = new[] { 2, 4 };
				// Trial rates replace the normal ones once CurrentGameMode is Trial: with these
				// settings BetRates reads {2, 4}, then {3}.
				s.Config.TrialBetRates = new[] { 3 };
				s.Config.BetCommissionRate = 0.1;
				s.Config.BetModeAmounts = new[] { 5, 15 };
				s.Config.Feature["BetMode"] = false;
			});
			try
			{
				Game.Start();
				Game.WaitForScene(RENNETRAScene.Login);
				RENNETRASystem system = SingletonMono<RENNETRASystem>.instance;
				Assert.Equal(new[] { 2, 4 }, system.BetRates);
				system.CurrentGameMode = RENNETRAGameMode.Trial;
				Assert.Equal(new[] { 3 }, system.BetRates);
				// The server sends the rate as a double 0.1 and the client keeps it as the float
				// 0.1f.
				Assert.Equal(0.1f, RENNETRADefines.VS_MODE_COMMISSION_RATE);
				Assert.Equal(new[] { 5, 15 }, RENNETRADefines.VS_MODE_BET_ITEMS);
				Assert.False(SingletonMono<RENNETRAConfigManager>.instance.featuresEnabled.BetMode);
				// Referral is not set in this test, so it keeps its default, which is enabled.
				Assert.True(SingletonMono<RENNETRAConfigManager>.instance.featuresEnabled.Referral);
			}
			finally
			{
				Game.ResetServer();
			}
		}

		[Fact]
		public void FailedGameWorldDownloadAsksToRetryAndDownloadsAgain()
		{
			Game.Configure(s =>
			{
				// No file server answers at this base URL, so the game-world download fails during
				// boot.
				s.Config.BaseUrl = "http://127.0.0.1:9/files/";
				s.Config.ConfigGameWorld = "gameworld_v4.bytes";
			});
			try
			{
				Game.Start();
				Game.RunUntil(() => Game.Message() != null, what: "the retry message");
				Assert.Equal(Game.Text(1018), Game.Message());
				// Holding on to the first dialog lets the next wait tell the retry's own failure
				// dialog apart from the one just dismissed.
				UnityEngine.GameObject first = Game.Find("BCDXGUIMessageDialog");
				Game.Click("BtnOk");
				Game.RunUntil(() => Game.Message() != null && Game.Find("BCDXGUIMessageDialog") != first, what: "the retry's failure");
				Assert.Equal(RENNETRAScene.Splash, Game.Scene);
			}
			finally
			{
				Game.ResetServer();
			}
		}

		[Fact]
		public void UnreachableServerAsksToRetryAndTheBootGoesOnOnceItAnswers()
		{
			// Stopping the server before the boot makes the first server request fail.
			Game.Server.Stop();
			try
			{
				Game.Start();
				Game.RunUntil(() => Game.Message() != null, what: "the retry message");
				Assert.Equal(Game.Text(1018), Game.Message());
			}
			finally
			{
				// The server is restarted in the finally block so that a failed assert cannot
				// leave it down for later tests; the OK click after it triggers the retry, which
				// now gets an answer.
				Game.Server.Start(Game.HttpPort, Game.SfsPort);
			}
			Game.Click("BtnOk");
			Game.WaitForScene(RENNETRAScene.Login);
		}
	}
}
