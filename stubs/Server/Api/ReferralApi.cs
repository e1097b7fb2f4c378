// Stand-in for the game's HTTP API server: referral codes, referrers and referral rewards.
// Reward rule (there are no paid top-ups here): registering a referrer counts as the referred
// player's first top-up of ReferralTopUp diamonds, so the referrer gets one waiting reward of the
// first tier's rate of it. The referral list pays the waiting rewards into the diamonds as it answers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace RENNETRA.Server
{
	public partial class Account
	{
		/// <summary>The account whose referral code this one registered, or null.</summary>
		public Account Referrer;
		/// <summary>Rewards earned from the players this account referred, oldest first.</summary>
		public readonly List<ReferralReward> ReferralRewards = new List<ReferralReward>();
	}

	public partial class State
	{
		/// <summary>The four reward tiers: from a referred player's Times-th top-up on, the referrer gets Rate of it.</summary>
		public int[] ReferralTimes = { 1, 2, 5, 10 };
		public double[] ReferralRates = { 0.1, 0.05, 0.03, 0.01 };
		public int ReferralTopUp = 1000;
	}

	public class ReferralReward
	{
		public Account From;
		public int Reward, Percent;
		public DateTime Time;
		public bool Received;
	}
}

namespace RENNETRA.Server.Api
{
	public static class ReferralApi
	{
		public static void Register(Router r)
		{
			r.Post("/api/referral-rewards/", Rewards);
			r.Get("/api/referral-rewards-config/", Config);
			r.Post("/api/referral-register/", RegisterReferrer);
			r.Post("/api/referral-list/", List);
			r.Post("/api/referrer-status/", Status);
		}

		/// <summary>A player as the referral replies and the profile's "referrer" give one.</summary>
		public static Dictionary<string, object> Player(Account a)
		{
			return new Dictionary<string, object> { { "referral_code", a.ReferralCode }, { "name", a.DisplayName }, { "display_name", a.DisplayName }, { "avatar", null } };
		}

		private static ApiReply Rewards(ApiRequest req)
		{
			return ApiReply.Ok(new Dictionary<string, object> { { "waiting", req.Auth().ReferralRewards.Count(w => !w.Received) } });
		}

		/// <summary>Raw JSON array of {times, reward_rate}.</summary>
		private static ApiReply Config(ApiRequest req)
		{
			State s = req.State;
			return ApiReply.Json(s.ReferralTimes.Select((t, i) => new Dictionary<string, object> { { "times", t }, { "reward_rate", s.ReferralRates[i] } }).ToList());
		}

		/// <summary>Refuses an unknown code (400), my own (171), a second referrer (172) and anyone I referred, directly or further down (174).</summary>
		private static ApiReply RegisterReferrer(ApiRequest req)
		{
			State s = req.State;
			Account me = req.Auth();
			string code = req.Need("code").ToUpperInvariant();
			Account referrer = s.Accounts.Values.FirstOrDefault(a => a.ReferralCode == code);
			if (referrer == null)
			{
				throw new ApiError(400, "unknown referral code");
			}
			if (referrer == me)
			{
				throw new ApiError(171, "own referral code");
			}
			if (me.Referrer != null)
			{
				throw new ApiError(172, "referrer already registered");
			}
			for (Account a = referrer.Referrer; a != null; a = a.Referrer)
			{
				if (a == me)
				{
					throw new ApiError(174, "referrer is in your hierarchy");
				}
			}
			me.Referrer = referrer;
			double rate = s.ReferralRates[0];
			referrer.ReferralRewards.Add(new ReferralReward { From = me, Reward = (int)(s.ReferralTopUp * rate), Percent = (int)Math.Round(rate * 100), Time = DateTime.UtcNow });
			return ApiReply.Ok(Player(referrer));
		}

		/// <summary>My rewards, newest first, as they stood; then the waiting ones are paid.</summary>
		private static ApiReply List(ApiRequest req)
		{
			Account me = req.Auth();
			var rows = me.ReferralRewards.AsEnumerable().Reverse().Select(w => new Dictionary<string, object> {
				{ "player", Player(w.From) }, { "reward", w.Reward }, { "percent", w.Percent }, { "received", w.Received },
				{ "time", w.Time.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) } }).ToList();
			foreach (ReferralReward w in me.ReferralRewards.Where(w => !w.Received))
			{
				w.Received = true;
				me.Diamond += w.Reward;
			}
			req.State.Changed(me);
			return ApiReply.Ok(rows);
		}

		/// <summary>Each player I referred, with the count of rewards from them still waiting.</summary>
		private static ApiReply Status(ApiRequest req)
		{
			Account me = req.Auth();
			return ApiReply.Ok(req.State.Accounts.Values.Where(a => a.Referrer == me).Select(a => new Dictionary<string, object> {
				{ "player", Player(a) }, { "reward", me.ReferralRewards.Count(w => w.From == a && !w.Received) } }).ToList());
		}
	}
}
