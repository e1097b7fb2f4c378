// Stand-in for the SmartFox game server: the free/trial game commands (time sync, begin/end game,
// shots, kills, the jackpot fish, seat/weapon/bet changes, profile refresh) and the seasons of a room.
using System;
using System.Collections.Generic;

namespace RENNETRA.Server.Sfs
{
	public partial class SfsServer
	{
		private const int JackpotFishId = 17, JackpotReset = 1000000;
		private int nextSeasonId = 1;

		private void RegisterGameCommands()
		{
			commands["RST"] = (user, p) => SendExt(user, "EST", new SfsObj().Double("T", state.Now));
			commands["RBG"] = (user, p) => BeginGame(user, RoomKind.Free);
			commands["RBT"] = (user, p) => BeginGame(user, RoomKind.Trial);
			commands["REG"] = (user, p) => LeaveRoom(user);
			commands["RS"] = Shoot;
			commands["RCP"] = ChangePosition;
			commands["RCW"] = ChangeWeapon;
			commands["RCB"] = ChangeBetRate;
			commands["RRP"] = (user, p) => PushVars(user);
		}

		/// <summary>RBG / RBT: leave any room, join a free or trial room with a free seat (or a new one),
		/// then EBS with the room's running season.</summary>
		private void BeginGame(SfsUser user, RoomKind kind)
		{
			if (!server.World.Loaded)
			{
				Log("no game world loaded: cannot begin a game");
				return;
			}
			LeaveRoom(user);
			SfsRoom room = Rooms.Find(r => r.Kind == kind && r.Users.Count < r.Capacity) ?? NewRoom(kind);
			JoinRoom(user, room);
			if (room.Season == null)
			{
				StartSeason(room, state.Now);
			}
			else
			{
				SendExt(user, "EBS", SeasonParams(room.Season));
			}
		}

		private void TickSeason(SfsRoom room)
		{
			if (room.Season != null && state.Now >= room.Season.EndTime)
			{
				StartSeason(room, room.Season.EndTime);
			}
		}

		/// <summary>A new season for the room, sent to everyone in it as EBS.</summary>
		private void StartSeason(SfsRoom room, double startTime)
		{
			room.Season = server.World.NewSeason(nextSeasonId++, startTime, state.SeasonScheduleSeconds, state.Random);
			SendExtToRoom(room, "EBS", SeasonParams(room.Season));
			Log(room.Name + " season " + room.Season.Id + " (" + room.Season.Name + ", " + room.Season.Fish.Count + " fish, " + room.Season.Length.ToString("0.0") + " s)");
		}

		/// <summary>EBS {ST, ID, N, T short[], R SFSArray of short[], FS dead bits}.</summary>
		private static SfsObj SeasonParams(Season season)
		{
			var routes = new SfsArr();
			foreach (short[] r in season.Routes)
			{
				routes.Shorts(r);
			}
			return new SfsObj()
				.Double("ST", season.StartTime)
				.Int("ID", season.Id)
				.Utf("N", season.Name)
				.Shorts("T", season.Times)
				.Arr("R", routes)
				.Bytes("FS", season.DeadBits());
		}

		private bool CanPlay(SfsRoom room)
		{
			if (room == null || room.Season == null)
			{
				return false;
			}
			return room.Kind != RoomKind.Bet || (room.Battle == BattleState.Playing && state.Now < room.EndTime);
		}

		/// <summary>
		/// RS {T, A}: charge bet × bulletPrice, echo ES to the room (sender included), then decide a kill:
		/// one swimming on-screen fish picked at random dies with chance KillFactor × bulletPrice / price;
		/// EKF {T, uid: [index], uid+"p": [price × bet]} and the coins are paid.
		/// </summary>
		private void Shoot(SfsUser user, SfsObj p)
		{
			SfsRoom room = user.Room;
			if (!CanPlay(room) || user.Pos < 0)
			{
				return;
			}
			int bulletPrice = server.World.BulletPrice(user.Wpn);
			int cost = bulletPrice * user.Bet;
			if (Coins(user) < cost)
			{
				return;
			}
			AddCoins(user, -cost);
			double shotTime = p.GetDouble("T", state.Now);
			short angle = (short)p.GetInt("A");
			string uid = user.Id.ToString();
			var shot = new SfsObj().Double("T", shotTime).Short("A", angle);
			SendExtToRoom(room, "ES", new SfsObj().Arr(uid, new SfsArr().Obj(shot)));

			Season season = room.Season;
			double killTime = Math.Max(shotTime, state.Now) + state.BulletFlightTime;
			float t = (float)(killTime - season.StartTime);
			var targets = new List<SeasonFish>();
			foreach (SeasonFish f in season.Fish)
			{
				if (f.IsSwimming(t) && f.IsSwimming(t + 0.1f))
				{
					RENNETRAVector2 pos = f.PositionAt(t);
					if (Math.Abs(pos.x) <= state.ScreenHalfWidth && Math.Abs(pos.y) <= state.ScreenHalfHeight)
					{
						targets.Add(f);
					}
				}
			}
			if (targets.Count > 0)
			{
				SeasonFish fish = targets[state.Random.Next(targets.Count)];
				int price = server.World.FishPrice(fish.FishId);
				double chance = Math.Min(1.0, state.KillFactor * bulletPrice / price);
				if (state.Random.NextDouble() < chance)
				{
					fish.Dead = true;
					int payout = Math.Min(short.MaxValue, price * user.Bet);
					AddCoins(user, payout);
					SendExtToRoom(room, "EKF", new SfsObj()
						.Double("T", killTime)
						.Shorts(uid, new[] { (short)fish.Index })
						.Shorts(uid + "p", new[] { (short)payout }));
					Log(user.Name + " killed fish " + fish.Index + " (id " + fish.FishId + ") for " + payout);
					if (fish.FishId == JackpotFishId)
					{
						WinJackpot(user);
					}
				}
			}
			PushVars(user);
		}

		/// <summary>The killer of the jackpot fish wins the jackpot: EWMP {U name, V and RV the prize, R the
		/// new jackpot} to every player; the jackpot starts again from JackpotReset.</summary>
		private void WinJackpot(SfsUser user)
		{
			int prize = state.Jackpot;
			state.Jackpot = JackpotReset;
			if (!user.IsBot)
			{
				user.Account.JackpotWon += prize;
			}
			var win = new SfsObj().Utf("U", user.DisplayName ?? user.Name).Int("V", prize).Int("RV", prize).Int("R", state.Jackpot);
			foreach (SfsUser u in Users.Values)
			{
				SendExt(u, "EWMP", win);
			}
			Log(user.Name + " won the jackpot " + prize);
		}

		/// <summary>RCP {P}: take a free seat of the room.</summary>
		private void ChangePosition(SfsUser user, SfsObj p)
		{
			SfsRoom room = user.Room;
			int seat = p.GetInt("P", -1);
			if (room != null && seat >= 0 && seat < room.Capacity && !room.Users.Exists(u => u != user && u.Pos == seat))
			{
				user.Pos = seat;
			}
			PushVars(user);
		}

		/// <summary>RCW {W}: a gun of ConfigGun.</summary>
		private void ChangeWeapon(SfsUser user, SfsObj p)
		{
			int gun = p.GetInt("W");
			if (server.World.HasGun(gun))
			{
				user.Wpn = gun;
				user.Account.Weapon = gun;
			}
			PushVars(user);
		}

		/// <summary>RCB {B}: a bet rate of the app config (TrialBetRates in a trial room).</summary>
		private void ChangeBetRate(SfsUser user, SfsObj p)
		{
			int rate = p.GetInt("B");
			if (Array.IndexOf(BetRates(user.Room), rate) >= 0)
			{
				user.Bet = rate;
			}
			PushVars(user);
		}
	}
}
