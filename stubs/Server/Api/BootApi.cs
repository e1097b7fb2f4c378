// Stand-in for the game's HTTP API server: boot endpoints (bootstrap, app config).
using System.Collections.Generic;

namespace RENNETRA.Server.Api
{
	/// <summary>How the bootstrap reply sets this build up: available update, switches.</summary>
	public class BootSettings
	{
		public string UpdateVersion = "", UpdateLink = "", SingleModeLink = "";
		/// <summary>The name of the game world the client has bundled.</summary>
		public string BundledGameWorld = "gameworld";
		public bool ForceUpdate, Censoring, Lcpm = true;
	}

	public static class BootApi
	{
		public static void Register(Router r)
		{
			r.Get("/api/bootstrap/{app_code}/", Bootstrap);
			r.Get("/api/app-config/{app_code}/", AppConfig);
			r.Get("/files/{name}", File);
		}

		/// <summary>Envelope data: where the game server is and how this build is set up.</summary>
		private static ApiReply Bootstrap(ApiRequest req)
		{
			State s = req.State;
			string site = "http://127.0.0.1:" + s.HttpPort + "/";
			return ApiReply.Ok(new Dictionary<string, object>
			{
				{ "gameworld", s.Boot.BundledGameWorld },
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

		/// <summary>
		/// Raw JSON (no envelope). ConfigFish/ConfigGun are sent only when set (file names under
		/// /files/), so by default the bundled tables load.
		/// </summary>
		private static ApiReply AppConfig(ApiRequest req)
		{
			AppConfig c = req.State.Config;
			Dictionary<string, object> config = new Dictionary<string, object>
			{
				{ "BaseUrl", c.BaseUrl ?? "http://127.0.0.1:" + req.State.HttpPort + "/files/" },
				{ "BetRates", c.BetRates },
				{ "TrialBetRates", c.TrialBetRates },
				{ "BetCommissionRate", c.BetCommissionRate },
				{ "BetModeAmounts", c.BetModeAmounts },
				{ "ConfigGameWorld", c.ConfigGameWorld },
				{ "Feature", c.Feature }
			};
			if (c.ConfigFish != null) config["ConfigFish"] = c.ConfigFish;
			if (c.ConfigGun != null) config["ConfigGun"] = c.ConfigGun;
			return ApiReply.Json(config);
		}

		/// <summary>
		/// The downloadable data files: State.Files first, else the client's data of that name
		/// (RENNETRA/Config/*.txt, RENNETRA/Data/*.bytes, the version suffix "_v<n>" dropped).
		/// </summary>
		private static ApiReply File(ApiRequest req)
		{
			string name = req.Args["name"];
			byte[] content;
			if (!req.State.Files.TryGetValue(name, out content))
			{
				string plain = System.Text.RegularExpressions.Regex.Replace(name, @"_v\d+(?=\.)", "");
				foreach (string dir in new[] { "RENNETRA/Config", "RENNETRA/Data" })
				{
					string path = System.IO.Path.Combine(req.Server.World.ResourcesDir ?? "", dir, plain);
					if (content == null && System.IO.File.Exists(path))
					{
						content = System.IO.File.ReadAllBytes(path);
					}
				}
			}
			return content == null ? new ApiReply { Status = 404, Body = new byte[0] } : new ApiReply { Body = content, ContentType = "application/octet-stream" };
		}
	}
}
