/*
 * Drives the client through free and trial play against the in-process test server, and checks
 * each result twice: on screen (labels, seat objects, effects) and in the server's own account and
 * player state. The helpers enter free mode and wait for the local seat and its gun. They also
 * find seats and active fish, log in a second connection as another player, and trim the server's
 * route group RG01 so that only chosen fish spawn. Any test that changes KillFactor or RG01 puts
 * it back in a finally block. The values it restores are 0.9 and the full route set, so later
 * tests start from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENNETRA.Host;
using RENNETRA.Server;
using RENNETRA.Server.Sfs;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;

namespace RENNETRA.Tests
{
	/// <summary>
	/// Free and trial play: the season's fish, shots, kills and coins, guns, bets and seats, the other
	/// players, the jackpot fish, and leaving.
	/// </summary>
	public class GameplayTests
	{
		private static RENNETRAPlayerController Seat(int i)
		{
			// Returns null while no object named "Seat" + i exists. Callers poll this, so null
			// means either the seat is not built yet or it has been emptied.
			return Game.Find("Seat" + i) == null ? null : Game.Find("Seat" + i).GetComponent<RENNETRAPlayerController>();
		}

		private static List<RENNETRAFishClient> Fishes
		{
			// Reads the fish manager's active list on every access, so a polling lambda sees fish
			// spawned or removed since its last check.
			get { return SingletonMono<RENNETRAFishManager>.instance.GetActiveFishes(); }
		}

		private static string Coins(int coins)
		{
			// Formats a number the way the money labels show it, so a test can compare label text
			// with a server balance.
			return RENNETRAUtils.GetFormattedMoneyText(coins, false);
		}

		private static void EnterFreeMode()
		{
			Game.StartAsGuest();
			Game.Click("@BtnFreeMode");
			Game.WaitForScene(RENNETRAScene.FreeMode);
			// Entry counts as done only once seat 0 has a gun, because later steps read
			// CurrentGun.id and fire.
			Game.RunUntil(() => Seat(0) != null && Seat(0).CurrentGun != null, what: "my seat");
		}

		/// <summary>A touch in the middle of the sea once a fish swims where the server lets it be shot.</summary>
		private static void ShootAtAFish()
		{
			// Waits up to 20 seconds because fish swim in from outside those bounds. The touch is
			// not aimed at the fish that was found; it always goes to the fixed screen point
			// 640,360.
			Game.RunUntil(() => Fishes.Exists(f => Mathf.Abs(f.transform.position.x) < 9 && Mathf.Abs(f.transform.position.z) < 5), 20f, "a fish on screen");
			Commands.Run("touch 640 360");
		}

		private static OtherPlayer JoinAnotherPlayer(out Account other)
		{
			Account account = null;
			// The account is made and given tokens inside Configure, on the server side, so that
			// its AccessToken exists before OtherPlayer logs in with it.
			Game.Configure(s =>
			{
				account = s.CreateAccount("guest_");
				s.IssueTokens(account);
			});
			other = account;
			OtherPlayer player = new OtherPlayer(account.AccessToken);
			// The tests that call this helper wait for seat 1 to fill after this RBG request with
			// an empty object.
			player.Send("RBG", new SFSObject());
			return player;
		}

		/// <summary>Leaves the server's RG01 only the routes that keep holds; gives back the full set.</summary>
		private static Dictionary<int, RENNETRARouteData> KeepRoutes(Func<RENNETRARouteData, bool> keep)
		{
			// Must run inside Configure. It returns the original dictionary, which the filter does
			// not touch, so the caller can put RG01 back in finally. For example, keep = r =>
			// r.fishId == 17 leaves RG01 holding only fish 17's routes.
			Dictionary<int, RENNETRARouteData> routes = Game.Server.World.RouteGroups["RG01"];
			Game.Server.World.RouteGroups["RG01"] = routes.Where(r => keep(r.Value)).ToDictionary(r => r.Key, r => r.Value);
			return routes;
		}

		private static SFSObject Shot()
		{
			SFSObject shot = new SFSObject();
			// Each call builds a new object whose only field is short "A" = 15708; the other
			// player sends it as the RS payload.
			shot.PutShort("A", 15708);
			return shot;
		}

		[Fact]
		public void FreeModeStartsASeasonWhoseFishSwimAlongTheServersRoutes()
		{
			EnterFreeMode();
			Game.RunUntil(() => Fishes.Count > 0, what: "fish");

			RENNETRAFishClient fish = Fishes[0];
			Vector3 before = fish.transform.position;
			// A 0.3 second run and a changed position show that the fish actually moves.
			Game.RunFor(0.3f);
			Assert.NotEqual(before, fish.transform.position);
			Season season = Game.Player(u => u.Room.Season);
			// Every client fish's FishUID must be a key in the server's season, and the server's
			// FishId for it must equal the fish's own FishID.
			foreach (RENNETRAFishClient f in Fishes)
			{
				Assert.Equal(season.Fish[f.FishUID].FishId, f.FishID);
			}
			Assert.Equal("1,000", Game.Label("@Coins"));
			Assert.Equal("x1", Game.Label("@Bet"));
		}

		[Fact]
		public void ATouchFiresAShotChargedOnTheServerAndIsRefusedWithoutCoins()
		{
			// With KillFactor 0 no shot can kill, so the balance stays exact: 1000 minus one shot
			// at bet x1 gives 999.
			Game.Configure(s => s.KillFactor = 0);
			try
			{
				EnterFreeMode();
				Commands.Run("touch 640 500");
				Game.RunUntil(() => Game.Find("Bullet01001") != null, what: "the bullet");
				Game.RunUntil(() => Game.Label("@Coins") == "999", what: "the shot's charge");
				Assert.Equal(999, Game.Account(Game.Me).Diamond);

				Game.Configure(s =>
				{
					// Changed is what pushes the new zero balance to the client. Without it the
					// label would not drop to "0" and the wait would time out.
					s.Accounts[Game.Me].Diamond = 0;
					s.Changed(s.Accounts[Game.Me]);
				});
				Game.RunUntil(() => Game.Label("@Coins") == "0", what: "no coins");
				Commands.Run("touch 640 500");
				// The refused shot shows the localized out-of-diamond text, and the next line
				// checks that the server charged nothing.
				Assert.Equal(ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.OUT_OF_DIAMOND), Game.Find("@OutOfDiamond").GetComponent<RENNETRAEffect_OutOfDiamond>().label.text);
				Assert.Equal(0, Game.Account(Game.Me).Diamond);
			}
			finally
			{
				Game.Configure(s => s.KillFactor = 0.9);
			}
		}

		[Fact]
		public void AKillPlaysTheDeathAndTheDiamondsFlyToMyPanel()
		{
			// KillFactor 100 makes the first hit kill, so ShootAtAFish is enough to get a dying
			// fish.
			Game.Configure(s => s.KillFactor = 100);
			try
			{
				EnterFreeMode();
				ShootAtAFish();
				Game.RunUntil(() => Fishes.Exists(f => f.state == RENNETRAFishState.Dying), what: "a dying fish");
				RENNETRAEffect_TextDiamond text = UnityEngine.Object.FindObjectOfType<RENNETRAEffect_TextDiamond>();
				Assert.StartsWith("+", text.label.text);
				// The server balance is read once the death starts. It must be above 999, the
				// balance after one paid shot, so the kill paid more than the shot cost. The label
				// then has to count up to exactly that formatted amount.
				int coins = Game.Account(Game.Me).Diamond;
				Assert.True(coins > 999);
				Game.RunUntil(() => Game.Label("@Coins") == Coins(coins), what: "the coins counting up");
			}
			finally
			{
				Game.Configure(s => s.KillFactor = 0.9);
			}
		}

		[Fact]
		public void GunBetAndSeatChangesGoThroughTheServer()
		{
			EnterFreeMode();
			Game.Click("IncBtn");
			// One click of IncBtn is expected to move the gun to id 2, and the server's Wpn must
			// agree.
			Game.RunUntil(() => Seat(0).CurrentGun.id == 2, what: "gun 2");
			Assert.Equal(2, Game.Player(u => u.Wpn));

			Game.Click("BetIncBtn");
			Game.RunUntil(() => Game.Label("@Bet") == "x2", what: "bet x2");
			Assert.Equal(2, Game.Player(u => u.Bet));

			// BtnSitHere is looked up inside @Panel2. Moving there removes the Seat0 object and
			// leaves the screen out of its original rotation.
			Game.Click("BtnSitHere", "@Panel2");
			Game.RunUntil(() => Seat(2) != null && Seat(2).User != null && Seat(2).User.IsItMe, what: "seat 2");
			Assert.Equal(2, Game.Player(u => u.Pos));
			Assert.Null(Seat(0));
			Assert.False(SingletonMono<RENNETRAScreenManager>.instance.IsOriginalRotation);
		}

		[Fact]
		public void AnotherPlayersSeatAppearsShootsAndLeaves()
		{
			EnterFreeMode();
			Account other;
			OtherPlayer player = JoinAnotherPlayer(out other);
			Game.RunUntil(() => Seat(1) != null && Seat(1).User != null, what: "the other seat");
			RENNETRAFreeModePlayerPanel panel = Game.Find("@Panel1").GetComponent<RENNETRAFreeModePlayerPanel>();
			Assert.Equal(other.DisplayName, panel.FindChild<UILabel>("@Name").text);

			// The other player's shot goes through the same RS command, so their panel drops from
			// 1000 to "999" just as the local label does.
			player.Send("RS", Shot());
			Game.RunUntil(() => panel.FindChild<UILabel>("@Coins").text == "999", what: "the other's shot");

			player.Disconnect();
			// After the disconnect the Seat1 object goes away and the panel offers BtnSitHere
			// again.
			Game.RunUntil(() => Seat(1) == null, what: "the seat to empty");
			Assert.NotNull(panel.FindChild("BtnSitHere"));
		}

		[Fact]
		public void TrialModePlaysOnTrialGoldAtTheTrialBetRates()
		{
			Game.StartAsGuest();
			// TrialGold is set to 50 before the click, and the daily trial gold message follows.
			// The expected label is read from the account afterwards, not assumed to be 50.
			Game.Configure(s => s.Accounts[Game.Me].TrialGold = 50);
			Game.Click("@BtnTrialMode");
			Game.RunUntil(() => Game.Message() != null, what: "the daily trial gold");
			Game.Click("BtnOk", "BCDXGUIMessageDialog");
			Game.WaitForScene(RENNETRAScene.FreeMode);
			Game.RunUntil(() => Seat(0) != null && Seat(0).CurrentGun != null, what: "my seat");
			int gold = Game.Account(Game.Me).TrialGold;
			Game.RunUntil(() => Game.Label("@Coins") == Coins(gold), what: "trial gold");
			Assert.Equal(RoomKind.Trial, Game.Player(u => u.Room.Kind));

			Game.Click("BetIncBtn");
			// A single BetIncBtn click in trial mode sets the server bet to the first trial rate.
			Game.RunUntil(() => Game.Player(u => u.Bet) == RENNETRADefines.BET_RATES_TRIAL[0], what: "the trial bet");

			Commands.Run("touch 640 500");
			Game.RunUntil(() => Game.Account(Game.Me).TrialGold != gold, what: "a shot on trial gold");
			// The shot spends trial gold while Diamond stays at its 1000 start.
			Assert.Equal(1000, Game.Account(Game.Me).Diamond);
		}

		/// <summary>
		/// The server's seasons carry only the shipped routes of the jackpot fish (17), and every shot kills.
		/// </summary>
		[Fact]
		public void TheJackpotFishShowsTheBannerAndItsKillersWinIsAnnounced()
		{
			// Stays null until the Configure lambda runs; finally writes it back into RG01.
			Dictionary<int, RENNETRARouteData> routes = null;
			Game.Configure(s =>
			{
				routes = KeepRoutes(r => r.fishId == 17);
				s.KillFactor = 100;
			});
			try
			{
				EnterFreeMode();
				Game.RunUntil(() => Game.Find("@LargePanel") != null, 20f, "the jackpot banner");
				// Fires on every poll until the winner popup appears. KillFactor 100 makes any hit
				// kill, but the jackpot fish still has to swim under the touch point.
				Game.RunUntil(() =>
				{
					Commands.Run("touch 640 360");
					return Game.Find("guiMegaprizeWinner") != null;
				}, what: "the winner's popup");

				Account other;
				OtherPlayer player = JoinAnotherPlayer(out other);
				UILabel marquee = BCDXUITextRun.instance.label;
				// Keeps shooting as the other player, for up to 30 seconds, until the marquee
				// captured above turns active. Its text must then name that player.
				Game.RunUntil(() =>
				{
					player.Send("RS", Shot());
					return marquee.gameObject.activeSelf;
				}, 30f, "the marquee");
				Assert.Contains(other.DisplayName, marquee.text);
				player.Disconnect();
			}
			finally
			{
				Game.Configure(s =>
				{
					Game.Server.World.RouteGroups["RG01"] = routes;
					s.KillFactor = 0.9;
				});
			}
		}

		[Fact]
		public void TheBannersPrizePollStopsOnceBothJackpotFishHaveGone()
		{
			// No jackpot fish of the server's own swims meanwhile.
			Dictionary<int, RENNETRARouteData> routes = null;
			// Drops fish 17's routes so that only the banner calls below show and hide the jackpot
			// panel.
			Game.Configure(s => routes = KeepRoutes(r => r.fishId != 17));
			try
			{
				EnterFreeMode();
				BCDXUIMegaprize banner = BCDXUIMegaprize.instance;
				BCDXUISpinningBar bar = banner.FindChild<BCDXUISpinningBar>("@LargeValue");
				// Two Shows and then two Hides are paired. After 8 seconds the bar must still not
				// show the new server prize, which means the poll stopped once both were hidden.
				banner.Show(JackpotType.Large);
				banner.Show(JackpotType.Large);
				Game.RunFor(0.5f);
				banner.Hide(JackpotType.Large);
				banner.Hide(JackpotType.Large);
				Game.Configure(s => s.Jackpot = 3456789);
				Game.RunFor(8f);
				Assert.NotEqual("3456789", MainMenuTests.Shown(bar));
			}
			finally
			{
				Game.Configure(s => Game.Server.World.RouteGroups["RG01"] = routes);
			}
		}

		[Fact]
		public void TheBackButtonAsksThenLeavesTheRoomForTheMainMenu()
		{
			EnterFreeMode();
			// The back button only asks first. Leaving happens on BtnYes, after which the server
			// player has no Room.
			Game.Click("@BtnBack");
			Game.RunUntil(() => Game.Message() != null, what: "the question");
			Assert.Equal(ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.EXIT_CONFIRM_CONTENT), Game.Message());
			Game.Click("BtnYes", "BCDXGUIMessageDialog");
			Game.WaitForScene(RENNETRAScene.MainMenu);
			Assert.Null(Game.Player(u => u.Room));
		}
	}
}
