/*
 * These tests run VS mode against the in-process server: they enter the mode from the lobby, pick
 * or cancel bets, and check the selector, the player's room on the server and the diamond balance.
 * WithRules sets the bot delay, the battle length and the kill factor for one test and then writes
 * back 5, 60 and 0.9. Server state is read and written under State.Lock, both here and in the
 * tests.
 */
using System;
using RENNETRA.Host;
using RENNETRA.Server;
using RENNETRA.Server.Sfs;
using UnityEngine;
using Xunit;

namespace RENNETRA.Tests
{
	/// <summary>
	/// VS mode: the bet selector, matching, the countdown and the match, the result, leaving, and an
	/// accepted invitation. The stand-in opponent (a bot) comes after State.BetBotDelay.
	/// </summary>
	public class VSModeTests
	{
		/// <summary>Runs the test with quick battles, then puts the server's rules back.</summary>
		private static void WithRules(double botDelay, double duration, double killFactor, Action test)
		{
			// The writes are made under the state's lock, as are the other direct edits of server
			// state in these tests.
			State s = Game.Server.State;
			lock (s.Lock)
			{
				s.BetBotDelay = botDelay;
				s.BetDuration = duration;
				s.KillFactor = killFactor;
			}
			try
			{
				test();
			}
			finally
			{
				lock (s.Lock)
				{
					// Fixed values are written back rather than the earlier ones, so a test that
					// had changed them beforehand would not get its values back.
					s.BetBotDelay = 5;
					s.BetDuration = 60;
					s.KillFactor = 0.9;
				}
			}
		}

		private static void EnterVSMode()
		{
			Game.Click("@BtnVSMode");
			Game.WaitForScene(RENNETRAScene.VSMode);
			// Bet3 appearing is taken as the sign that the selector has been built.
			Game.RunUntil(() => Game.Find("Bet3") != null, what: "the bet selector");
		}

		private static BCDXUIBetValue Item(int i)
		{
			return Game.Find("Bet" + i).GetComponent<BCDXUIBetValue>();
		}

		private static bool Locked(int i)
		{
			// An item counts as locked while its @Locked child is active.
			return Item(i).FindChild("@Locked").activeSelf;
		}

		private static bool Shown(string name)
		{
			return Game.Find(name) != null;
		}

		[Fact]
		public void TheSelectorListsTheBetsWithTheCommissionAndRefusesOneOverTheCoins()
		{
			Game.StartAsGuest();
			lock (Game.Server.State.Lock)
			{
				// Setting 30 diamonds on the server makes Bet2 too expensive; the test first waits
				// until the client's coins show 30.
				Game.Server.State.Accounts[Game.Me].Diamond = 30;
			}
			EnterVSMode();
			for (int i = 0; i < RENNETRADefines.VS_MODE_BET_ITEMS.Length; i++)
			{
				Assert.Equal(RENNETRADefines.VS_MODE_BET_ITEMS[i].ToString(), Item(i).FindChild<UILabel>("@Value").text);
			}
			Assert.Equal(string.Format(Game.Text(RENNETRAStringConst.VS_MODE_COMMISSION_RATE), RENNETRADefines.VS_MODE_COMMISSION_RATE * 100), Game.Label("help"));
			Game.RunUntil(() => RENNETRAGameClient.instance.MySelf.Coins == 30, what: "the coins");

			Game.Click("Bet2");
			Game.RunFor(0.5f);
			Assert.Equal(Game.Text(RENNETRAStringConst.VS_MODE_NOT_ENOUGH_DIAMONDS), Game.Label("help"));
			Assert.Null(Game.Player(u => u.Room));
			Assert.False(Locked(0));
		}

		[Fact]
		public void APickLocksTheOtherBetsAndCancelUnlocksThem()
		{
			WithRules(60, 60, 0.9, () =>
			{
				Game.StartAsGuest();
				EnterVSMode();
				Game.Click("Bet0");
				// Waiting requires both a server room for the 10-diamond stake of Bet0 and a
				// joined SmartFox room.
				Game.RunUntil(() => Game.Player(u => u.Room != null && u.Room.Amount == 10) && NetClientSFS.instance.SmartFox.LastJoinedRoom != null, what: "the waiting room");
				Assert.True(Locked(1) && Locked(2) && Locked(3));
				Assert.False(Locked(0));
				Assert.Equal(Game.Text(RENNETRAStringConst.VS_MODE_CANCEL_BATTLE), Game.Label("cancelLabel"));
				// The prize shown is 10 × (1 − 2 × commission rate).
				Assert.Equal(string.Format(Game.Text(RENNETRAStringConst.VS_MODE_WINNER_PRIZE), 10 * (1f - 2 * RENNETRADefines.VS_MODE_COMMISSION_RATE)), Game.Label("help"));

				// Clicking the picked bet again cancels it and removes the player from the room.
				Game.Click("Bet0");
				Game.RunUntil(() => !Locked(1) && !Locked(0), what: "the bets to unlock");
				Assert.Null(Game.Player(u => u.Room));
			});
		}

		[Fact]
		public void AMatchCountsDownPlaysAgainstTheClockAndAWinPaysThePrize()
		{
			// With a 0.3-second bot, a 5-second match and a kill factor of 100, one touch on a
			// fish is expected to win.
			WithRules(0.3, 5, 100, () =>
			{
				Game.StartAsGuest();
				EnterVSMode();
				Game.Click("Bet0");
				Game.RunUntil(() => Shown("countdown"), what: "the countdown");
				Game.RunUntil(() => Shown("watch") && Shown("scale"), what: "the match");
				// The clock reads between 00:00 and 00:05, which fits the 5-second match.
				Assert.Matches("^00:0[0-5]$", Game.Find("watch").GetComponent<BCDXVSModeWatch>().label.text);

				// The game waits for a fish within |x| < 9 and |z| < 5, so that the touch at
				// 640,360 has a target.
				Game.RunUntil(() => SingletonMono<RENNETRAFishManager>.instance.GetActiveFishes().Exists(f => Mathf.Abs(f.transform.position.x) < 9 && Mathf.Abs(f.transform.position.z) < 5), what: "a fish");
				Commands.Run("touch 640 360");
				Game.RunUntil(() => Shown("guiVSModeResult"), 15, "the result");
				Assert.True(Shown("win"));
				Assert.Equal("+" + (int)(10 * (1 - 2 * Game.Server.State.Config.BetCommissionRate)), Game.Label("winLabel"));
				// The balance rises from 1000 to 1009, matching the +9 prize label.
				Assert.Equal(1000 + 9, Game.Account(Game.Me).Diamond);

				Game.RunFor(3);
				Game.Click("BtnOK", "guiVSModeResult");
				Game.RunUntil(() => Shown("Bet0") && !Locked(0), what: "the selector again");
			});
		}

		[Fact]
		public void EqualPursesEndInADraw()
		{
			// With a kill factor of 0 and a 1-second match, neither side catches anything, so the
			// match is a draw and the balance stays at 1000.
			WithRules(0.3, 1, 0, () =>
			{
				Game.StartAsGuest();
				EnterVSMode();
				Game.Click("Bet1");
				Game.RunUntil(() => Shown("guiVSModeResult"), 15, "the result");
				Assert.True(Shown("deuce"));
				Assert.Equal(1000, Game.Account(Game.Me).Diamond);
			});
		}

		[Fact]
		public void LeavingIsRefusedInTheCountdownAndForfeitsTheStakeMidMatch()
		{
			WithRules(0.3, 30, 0.9, () =>
			{
				Game.StartAsGuest();
				EnterVSMode();
				Game.Click("Bet0");
				Game.RunUntil(() => Shown("countdown"), what: "the countdown");
				// Back is ignored during the countdown: no question appears and the player stays
				// in the room.
				Game.Click("@BtnBack");
				Game.RunFor(0.3f);
				Assert.Null(Game.Message());
				Assert.NotNull(Game.Player(u => u.Room));

				Game.RunUntil(() => Shown("watch"), what: "the match");
				Game.Click("@BtnBack");
				Game.RunUntil(() => Game.Message() != null, what: "the question");
				// Mid-match, the question names the 10-diamond stake; answering yes loses it,
				// leaving 990.
				Assert.Equal(string.Format(Game.Text(RENNETRAStringConst.VS_MODE_CANCEL_BATTLE_CONFIRM), 10), Game.Message());
				Game.Click("BtnYes", "BCDXGUIMessageDialog");
				Game.RunUntil(() => Shown("guiVSModeResult"), what: "the result");
				Assert.Equal("-10", Game.Label("loseLabel"));
				Game.RunUntil(() => Game.Player(u => u.Room) == null, what: "leaving the room");
				Assert.Equal(990, Game.Account(Game.Me).Diamond);
			});
		}

		[Fact]
		public void AnAcceptedInvitationPicksItsBetAtOnce()
		{
			WithRules(0.3, 30, 0.9, () =>
			{
				Game.StartAsGuest();
				RENNETRABetInviter inviter = SingletonMono<RENNETRABetInviter>.instance;
				// Accepting an invitation at rate 20 goes straight into a 20-diamond room without
				// showing the selector.
				inviter.CurrentInviteBetRate = 20;
				inviter.Accept(new RENNETRABetInviterOption());
				Game.WaitForScene(RENNETRAScene.VSMode);
				Game.RunUntil(() => Shown("countdown"), what: "the countdown");
				Assert.Equal(20, Game.Player(u => u.Room.Amount));
				Assert.Null(Game.Find("Bet0"));
			});
		}
	}
}
