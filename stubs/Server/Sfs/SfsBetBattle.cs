// Stand-in for the SmartFox game server: bet battles (VS mode). RFB {A} seats the player in a bet
// room waiting for a second player with the same stake; a lone player gets a stand-in bot after
// State.BetBotDelay seconds. Then EBBB {B, E}; stakes (diamonds) are taken; both play with a
// purse = A (the `coin` variable) from B to E; at E (or when one leaves) EEBB {U, M}.
// M is what the winner gets back: A + A × (1 − 2 × commission) (the selector's "prize" is the net
// A × (1 − 2 × commission), and the result screen shows M − stake); a draw (equal purses) gives
// U = both ids and M = A, refunded to each.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace RENNETRA.Server.Sfs
{
	public partial class SfsServer
	{
		private int lastWaitingBets;
		private int botCounter;

		private void RegisterBetCommands()
		{
			commands["RFB"] = FastBet;
			commands["RLBR"] = (user, p) =>
			{
				if (user.Room != null && user.Room.Kind == RoomKind.Bet)
				{
					LeaveRoom(user);
				}
			};
		}

		/// <summary>The stake of the oldest bet room waiting for a second player, 0 when none waits.</summary>
		public int WaitingBets
		{
			get
			{
				SfsRoom waiting = Rooms.Find(r => r.Kind == RoomKind.Bet && r.Battle == BattleState.Waiting);
				return waiting == null ? 0 : waiting.Amount;
			}
		}

		private void FastBet(SfsUser user, SfsObj p)
		{
			int amount = p.GetInt("A");
			if (amount <= 0 || amount > user.Account.Diamond)
			{
				Log(user.Name + " RFB " + amount + " refused: not enough diamonds");
				return;
			}
			if (user.Room != null && user.Room.Kind == RoomKind.Bet && user.Room.Battle == BattleState.Waiting && user.Room.Amount == amount)
			{
				return;
			}
			LeaveRoom(user);
			SfsRoom room = Rooms.Find(r => r.Kind == RoomKind.Bet && r.Battle == BattleState.Waiting && r.Amount == amount && r.Users.Count < r.Capacity);
			if (room == null)
			{
				room = NewRoom(RoomKind.Bet);
				room.Amount = amount;
				room.Battle = BattleState.Waiting;
				room.WaitSince = state.Now;
			}
			user.Purse = amount;
			JoinRoom(user, room);
			if (room.Users.Count >= room.Capacity)
			{
				StartBattle(room);
			}
			UpdateWaitingBets();
		}

		private void TickBattle(SfsRoom room)
		{
			double now = state.Now;
			switch (room.Battle)
			{
				case BattleState.Waiting:
					if (now >= room.WaitSince + state.BetBotDelay && room.Users.Count == 1)
					{
						var bot = new SfsUser
						{
							Id = nextUserId++,
							Name = "bot_" + (++botCounter),
							BotName = "Bot " + botCounter,
							Wpn = 1,
							Bet = state.Config.BetRates[0],
							Purse = room.Amount
						};
						Users[bot.Id] = bot;
						JoinRoom(bot, room);
						StartBattle(room);
						UpdateWaitingBets();
					}
					break;
				case BattleState.Countdown:
					if (now >= room.BeginTime)
					{
						room.Battle = BattleState.Playing;
						StartSeason(room, room.BeginTime);
					}
					break;
				case BattleState.Playing:
					if (now >= room.EndTime)
					{
						int best = int.MinValue;
						foreach (SfsUser u in room.Users)
						{
							best = Math.Max(best, u.Purse);
						}
						EndBattle(room, room.Users.FindAll(u => u.Purse == best), null);
					}
					else
					{
						TickSeason(room);
					}
					break;
			}
		}

		/// <summary>Takes the stakes, sets the purses and sends EBBB {B = now + countdown, E = B + duration}.</summary>
		private void StartBattle(SfsRoom room)
		{
			room.Battle = BattleState.Countdown;
			room.BeginTime = state.Now + state.BetCountdown;
			room.EndTime = room.BeginTime + state.BetDuration;
			foreach (SfsUser u in room.Users)
			{
				if (!u.IsBot)
				{
					u.Account.Diamond -= room.Amount;
				}
				u.Purse = room.Amount;
			}
			SendExtToRoom(room, "EBBB", new SfsObj().Double("B", room.BeginTime).Double("E", room.EndTime));
			foreach (SfsUser u in room.Users)
			{
				PushVars(u);
			}
			Log(room.Name + " battle for " + room.Amount + " begins at " + room.BeginTime.ToString("0.0"));
		}

		/// <summary>EEBB {U winner ids, M} to the players (but `leaver`), settles the stakes, stops play.</summary>
		private void EndBattle(SfsRoom room, List<SfsUser> winners, SfsUser leaver)
		{
			room.Battle = BattleState.Ended;
			room.Season = null;
			bool draw = winners.Count > 1;
			int prize = draw ? room.Amount : room.Amount + (int)(room.Amount * (1 - 2 * state.Config.BetCommissionRate));
			var ids = new int[winners.Count];
			for (int i = 0; i < ids.Length; i++)
			{
				ids[i] = winners[i].Id;
				if (!winners[i].IsBot)
				{
					winners[i].Account.Diamond += prize;
				}
			}
			SendToRoom(room, Ext("EEBB", new SfsObj().Ints("U", ids).Int("M", prize)), leaver);
			Log(room.Name + " battle ends: winners " + string.Join(",", ids) + " prize " + prize);
		}

		/// <summary>Leaving a bet room during the countdown or the match forfeits it: the others win.</summary>
		private void BeforeLeaveBetRoom(SfsUser user, SfsRoom room)
		{
			if (room.Battle == BattleState.Countdown || room.Battle == BattleState.Playing)
			{
				EndBattle(room, room.Users.FindAll(u => u != user), user);
			}
		}

		/// <summary>EUWB {A = the waiting stake} to the logged-in players outside bet rooms when it changed.</summary>
		private void UpdateWaitingBets()
		{
			int amount = WaitingBets;
			if (amount == lastWaitingBets)
			{
				return;
			}
			lastWaitingBets = amount;
			foreach (SfsUser u in Users.Values)
			{
				if (u.Session != null && (u.Room == null || u.Room.Kind != RoomKind.Bet))
				{
					SendExt(u, "EUWB", new SfsObj().Int("A", amount));
				}
			}
		}
	}
}
