using System.Linq;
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
			Assert.Equal(new[] { 1, 2, 5, 10 }, RENNETRADefines.BET_RATES);
			Assert.Equal(5, RENNETRAConfigManager.configFish.Records.Count);
			Assert.Equal(2, RENNETRAConfigManager.configFish.GetFishByID(1).price);
			Assert.NotEmpty(SingletonMono<RENNETRAConfigManager>.instance.ConfigGameWorld.routeGroups);
			Assert.False(SingletonMono<RENNETRAUserAuthenticator>.instance.IsGameClientAuthenticated());
		}
	}
}
