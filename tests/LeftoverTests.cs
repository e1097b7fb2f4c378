/*
 * Exercises three older components directly, not through the menus. The ad banner is timed by
 * manual EngineLoop ticks, the achievements dialog is opened by command, and a daily-gift cell is
 * built on a bare GameObject.
 */
using UnityEngine;
using Xunit;

namespace RENNETRA.Tests
{
	/// <summary>
	/// The older components: the ad banner, the achievements dialog, the daily-gift cell.
	/// </summary>
	public class LeftoverTests
	{
		[Fact]
		public void AdBannerShowsThroughTheAdServiceOffersCloseAfterItsTimeAndHides()
		{
			// Resets the loop so the tick durations below count from a known start.
			EngineLoop.Reset();
			GameObject ads = new GameObject("Ads");
			ads.AddComponent<FHAdMob>();
			UIAdMob banner = ads.AddComponent<UIAdMob>();
			// Calling Hide(false) is what makes AdMobBinding report the banner as shown.
			banner.Hide(false);
			Assert.True(AdMobBinding.BannerShown);

			banner.Hide(false);
			// After a second Hide(false), the close button is still hidden at 29 seconds and shown
			// by 31, so its timer ends within that window.
			EngineLoop.Tick(29f);
			Assert.False(banner.closeObj.activeSelf);
			EngineLoop.Tick(2f);
			Assert.True(banner.closeObj.activeSelf);

			// Clicking the "Close" child hides the banner and shows notify. Ticks of 1 and 3
			// seconds then take notify away again.
			UICamera.Click(banner.closeObj.transform.Find("Close").gameObject);
			Assert.False(AdMobBinding.BannerShown);
			Assert.True(banner.notify.gameObject.activeSelf);
			EngineLoop.Tick(1f);
			EngineLoop.Tick(3f);
			Assert.False(banner.notify.gameObject.activeSelf);
		}

		[Fact]
		public void AchievementsOkClosesAndTheDailyGiftCellShowsItsValues()
		{
			Game.StartAsGuest();
			Host.Commands.Run("show guiAchievesHandler");
			Game.Click("BtnOK", "guiAchievesHandler");
			Assert.Null(Game.Find("guiAchievesHandler"));

			UIDailyGiftItem cell = new GameObject("Day1").AddComponent<UIDailyGiftItem>();
			// SetGold(1500) shows "1500" with no separator. Being current lights the day label
			// background, not collected leaves the checker off, and Enable(false) dims the gold
			// text to alpha 0.5.
			cell.SetGold(1500);
			cell.SetCurrent(true);
			cell.SetCollected(false);
			cell.Enable(false);
			Assert.Equal("1500", cell.gold.text);
			Assert.True(cell.dayLabelBg.enabled);
			Assert.False(cell.checker.enabled);
			Assert.Equal(0.5f, cell.gold.alpha);
		}
	}
}
