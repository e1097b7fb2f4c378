// Stand-in for the game's HTTP API server: what the main menu asks for — the ban check and the
// player's report, the server's messages, the rankings, the jackpot and the trial gold gift.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENNETRA.Server
{
	public partial class Account
	{
		/// <summary>Jackpot prizes won and cash taken out, for the two rankings.</summary>
		public int JackpotWon, CashedOut;
		public string Avatar;
		/// <summary>Messages waiting for the player: id, type (BCDXAPIMessageType), text.</summary>
		public readonly List<(int id, int type, string text)> Messages = new List<(int, int, string)>();
		public readonly List<string> Reports = new List<string>();
		public DateTime LastTrialGift = DateTime.MinValue;
		public int TrialGiftsToday;
	}

	public partial class State
	{
		public int Jackpot = 1000000;
		public int TrialGiftAmount = 1000, TrialGiftPerDay = 3;
		public TimeSpan TrialGiftInterval = TimeSpan.FromHours(3);
		/// <summary>Usernames, or "fb:" and a Facebook user id, that the ban check treats as banned.</summary>
		public readonly HashSet<string> BannedNames = new HashSet<string>();
		/// <summary>Messages every new account finds waiting.</summary>
		public readonly List<(int type, string text)> WelcomeMessages = new List<(int, string)>();
		private int messageCounter;

		public void AddMessage(Account account, int type, string text)
		{
			account.Messages.Add((++messageCounter, type, text));
		}

		public bool IsBanned(Account account)
		{
			return account.Banned || BannedNames.Contains(account.Username) || BannedNames.Contains("fb:" + account.FacebookId);
		}

		/// <summary>
		/// A run's setup from a JSON seed file: {"jackpot": n, "banned": [names], "messages": [{"type",
		/// "text"}], "players": [{"display_name", "jackpot_won", "cashed_out"}]} (every key optional).
		/// </summary>
		public void LoadSeed(string path)
		{
			System.Text.Json.Nodes.JsonNode seed = System.Text.Json.Nodes.JsonNode.Parse(System.IO.File.ReadAllText(path));
			Jackpot = (int?)seed["jackpot"] ?? Jackpot;
			foreach (var name in seed["banned"]?.AsArray() ?? new System.Text.Json.Nodes.JsonArray())
			{
				BannedNames.Add((string)name);
			}
			foreach (var message in seed["messages"]?.AsArray() ?? new System.Text.Json.Nodes.JsonArray())
			{
				WelcomeMessages.Add(((int?)message["type"] ?? 0, (string)message["text"]));
			}
			foreach (var player in seed["players"]?.AsArray() ?? new System.Text.Json.Nodes.JsonArray())
			{
				Account account = CreateAccount("seed_");
				account.DisplayName = (string)player["display_name"] ?? account.DisplayName;
				account.JackpotWon = (int?)player["jackpot_won"] ?? 0;
				account.CashedOut = (int?)player["cashed_out"] ?? 0;
				account.Avatar = (string)player["avatar"];
			}
		}
	}
}

namespace RENNETRA.Server.Api
{
	public static class MenuApi
	{
		public static void Register(Router r)
		{
			r.Post("/api/check-account-status/", CheckAccountStatus);
			r.Post("/api/user-report/", UserReport);
			r.Post("/api/user-messages/", UserMessages);
			r.Post("/api/process-user-message/", ProcessUserMessage);
			r.Get("/api/ranking/vnd/", Ranking);
			r.Get("/api/megaprize/", (req) => ApiReply.Ok(new Dictionary<string, object> { { "prize", req.State.Jackpot }, { "unit", "VND" } }));
			r.Post("/api/check-trial-gold-gift/", req => TrialGift(req, false));
			r.Post("/api/receive-trial-gold-gift/", req => TrialGift(req, true));
		}

		/// <summary>A banned account answers 403 with the reason.</summary>
		private static ApiReply CheckAccountStatus(ApiRequest req)
		{
			return req.State.IsBanned(req.Auth()) ? ApiReply.Fail(403, "Your account is locked for breaking the game rules.") : ApiReply.Ok(null);
		}

		private static ApiReply UserReport(ApiRequest req)
		{
			req.Auth().Reports.Add(req.Need("title") + ": " + req.Need("content") + " (" + req.Str("device_info") + ")");
			return ApiReply.Ok(null);
		}

		private static ApiReply UserMessages(ApiRequest req)
		{
			return ApiReply.Ok(req.Auth().Messages.Select(m => new Dictionary<string, object> { { "id", m.id }, { "type", m.type }, { "message", m.text } }).ToList());
		}

		private static ApiReply ProcessUserMessage(ApiRequest req)
		{
			int id = req.NeedInt("message_id");
			return req.Auth().Messages.RemoveAll(m => m.id == id) == 1 ? ApiReply.Ok(null) : ApiReply.Fail(404, "no such message");
		}

		/// <summary>Type 1: jackpot prizes won; type 2: cash taken out. The top ten, as a raw array, for a signed-in player.</summary>
		private static ApiReply Ranking(ApiRequest req)
		{
			req.Auth();
			Func<Account, int> score = req.Int("type", 1) == 2 ? (Func<Account, int>)(a => a.CashedOut) : a => a.JackpotWon;
			return ApiReply.Json(req.State.Accounts.Values.Where(a => score(a) > 0).OrderByDescending(score).Take(10)
				.Select(a => new Dictionary<string, object> { { "score", score(a) }, { "name", a.Username }, { "display_name", a.DisplayName }, { "avatar", a.Avatar } }).ToList());
		}

		/// <summary>
		/// The free trial gold: TrialGiftAmount once every TrialGiftInterval, at most TrialGiftPerDay a
		/// day. result 0 = can take (taken when receiving), 1 = wait (seconds), 2 = today's limit.
		/// </summary>
		private static ApiReply TrialGift(ApiRequest req, bool receive)
		{
			State s = req.State;
			Account account = req.Auth();
			if (!s.Config.Feature["TrialMode"])
			{
				return ApiReply.Fail(603, "trial mode is off");
			}
			DateTime now = DateTime.UtcNow;
			if (account.LastTrialGift.Date != now.Date)
			{
				account.TrialGiftsToday = 0;
			}
			int wait = (int)Math.Ceiling((account.LastTrialGift + s.TrialGiftInterval - now).TotalSeconds);
			int result = account.TrialGiftsToday >= s.TrialGiftPerDay ? 2 : wait > 0 ? 1 : 0;
			if (result == 0 && receive)
			{
				account.TrialGold += s.TrialGiftAmount;
				account.LastTrialGift = now;
				account.TrialGiftsToday++;
				s.Changed(account);
			}
			return ApiReply.Ok(new Dictionary<string, object> { { "result", result }, { "wait", Math.Max(wait, 0) }, { "amount", s.TrialGiftAmount }, { "limit", s.TrialGiftPerDay } });
		}
	}
}
