// Stand-in for the game's HTTP API server: boot endpoints (bootstrap, app config).
using System.Collections.Generic;

namespace RENNETRA.Server.Api
{
	/// <summary>How the bootstrap reply sets this build up: available update, switches.</summary>
	public class BootSettings
	{
		public string UpdateVersion = "", UpdateLink = "", SingleModeLink = "";
		public bool ForceUpdate, Censoring, Lcpm = true;
	}

	public static class BootApi
	{
		public static void Register(Router r)
		{
			r.Get("/api/bootstrap/{app_code}/", Bootstrap);
			r.Get("/api/app-config/{app_code}/", AppConfig);
		}

		/// <summary>Envelope data: where the game server is and how this build is set up.</summary>
		private static ApiReply Bootstrap(ApiRequest req)
		{
			State s = req.State;
			string site = "http://127.0.0.1:" + s.HttpPort + "/";
			return ApiReply.Ok(new Dictionary<string, object>
			{
				{ "gameworld", s.Config.ConfigGameWorld },
				{ "game_server", new Dictionary<string, object> { { "host", s.GameServerHost }, { "port", s.GameServerPort }, { "zone", s.GameServerZone } } },
				{ "website", site },
				{ "fanpage", site + "fanpage" },
				{ "support_phone", "0900000000" },
				{ "update", new Dictionary<string, object> { { "version", s.Boot.UpdateVersion }, { "link", s.Boot.UpdateLink }, { "force", s.Boot.ForceUpdate } } },
				{ "single_mode_link", s.Boot.SingleModeLink },
				{ "censoring", s.Boot.Censoring },
				{ "lcpm", s.Boot.Lcpm },
				{ "is_bot", false }
			});
		}

		/// <summary>Raw JSON (no envelope). No ConfigFish/ConfigGun keys, so the bundled tables load.</summary>
		private static ApiReply AppConfig(ApiRequest req)
		{
			AppConfig c = req.State.Config;
			return ApiReply.Json(new Dictionary<string, object>
			{
				{ "BaseUrl", c.BaseUrl },
				{ "BetRates", c.BetRates },
				{ "TrialBetRates", c.TrialBetRates },
				{ "BetCommissionRate", c.BetCommissionRate },
				{ "BetModeAmounts", c.BetModeAmounts },
				{ "ConfigGameWorld", c.ConfigGameWorld },
				{ "Feature", c.Feature }
			});
		}
	}
}
