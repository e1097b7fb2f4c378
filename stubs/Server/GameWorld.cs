// Stand-in for the game server's world: reads the same game-world file the client loads
// (Resources/RENNETRA/Data/gameworld.bytes, zlib + protobuf LanveNorClient) and the ConfigFish /
// ConfigGun tables, and builds seasons whose fish expand exactly as RENNETRARouteManager.BuildFishData
// does, so that the running fish indices (FS bits, EKF ids) agree with the client.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace RENNETRA.Server
{
	public class GameWorld
	{
		public const string GameWorldFile = "RENNETRA/Data/gameworld.bytes";

		public string ResourcesDir { get; private set; }
		public LanveNorClient Data { get; private set; }
		public readonly Dictionary<string, Dictionary<int, RENNETRARouteData>> RouteGroups = new Dictionary<string, Dictionary<int, RENNETRARouteData>>();
		public readonly Dictionary<int, RENNETRAFishGroupData> FishGroups = new Dictionary<int, RENNETRAFishGroupData>();
		/// <summary>ConfigFish: fish id → price (empty when the table is missing).</summary>
		public readonly Dictionary<int, int> FishPrices = new Dictionary<int, int>();
		/// <summary>ConfigGun: gun id → bulletPrice (empty when the table is missing: every gun costs 1).</summary>
		public readonly Dictionary<int, int> BulletPrices = new Dictionary<int, int>();
		private readonly List<string> groupNames = new List<string>();
		private int nextGroup;

		public bool Loaded { get { return Data != null; } }

		/// <summary>
		/// The Resources folder: the given one, else the first that holds gameworld.bytes among
		/// &lt;exe dir&gt;/Resources and RENNETRA/Resources found walking up from the working dir or
		/// the exe dir. Null when none.
		/// </summary>
		public static string FindResources(string given)
		{
			if (!string.IsNullOrEmpty(given))
			{
				return Path.GetFullPath(given);
			}
			var candidates = new List<string> { Path.Combine(AppContext.BaseDirectory, "Resources") };
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					candidates.Add(Path.Combine(d.FullName, "RENNETRA", "Resources"));
				}
			}
			foreach (string c in candidates)
			{
				if (File.Exists(Path.Combine(c, GameWorldFile)))
				{
					return c;
				}
			}
			return null;
		}

		public void Load(string resourcesDir)
		{
			ResourcesDir = resourcesDir;
			string file = Path.Combine(resourcesDir, GameWorldFile);
			byte[] raw = Ionic.Zlib.ZlibStream.UncompressBuffer(File.ReadAllBytes(file));
			using (var stream = new MemoryStream(raw))
			{
				Data = (LanveNorClient)new RENNETRA.ZenveRen().Deserialize(stream, null, typeof(LanveNorClient));
			}
			foreach (RENNETRAFishGroupData g in Data.fishGroups ?? new List<RENNETRAFishGroupData>())
			{
				FishGroups[g.id] = g;
			}
			foreach (RENNETRARouteGroupData g in Data.routeGroups ?? new List<RENNETRARouteGroupData>())
			{
				var routes = new Dictionary<int, RENNETRARouteData>();
				foreach (RENNETRARouteData r in g.routes ?? new List<RENNETRARouteData>())
				{
					routes[r.id] = r;
				}
				RouteGroups[g.routeGroupName] = routes;
				groupNames.Add(g.routeGroupName);
			}
			foreach (string[] row in ReadCsv(Path.Combine(resourcesDir, "RENNETRA/Config/ConfigFish.txt")))
			{
				FishPrices[ParseInt(row[0])] = row.Length > 2 ? ParseInt(row[2]) : 1;
			}
			foreach (string[] row in ReadCsv(Path.Combine(resourcesDir, "RENNETRA/Config/ConfigGun.txt")))
			{
				BulletPrices[ParseInt(row[0])] = row.Length > 3 ? ParseInt(row[3]) : 1;
			}
		}

		public int FishPrice(int fishId)
		{
			return FishPrices.TryGetValue(fishId, out int p) && p > 0 ? p : 1;
		}

		public int BulletPrice(int gunId)
		{
			return BulletPrices.TryGetValue(gunId, out int p) && p > 0 ? p : 1;
		}

		public bool HasGun(int gunId)
		{
			return BulletPrices.Count == 0 ? gunId > 0 : BulletPrices.ContainsKey(gunId);
		}

		/// <summary>A route the client can expand and show: polylines of ≥ 2 nodes, a known fish, and
		/// for a group route a fish group with an appear time per polyline.</summary>
		public bool IsUsable(RENNETRARouteData route)
		{
			if (route.polyLines == null || route.polyLines.Count == 0)
			{
				return false;
			}
			foreach (DORTAVIOPolyLineData line in route.polyLines)
			{
				if (line.nodes == null || line.nodes.Count < 2)
				{
					return false;
				}
			}
			int fishId = route.fishId;
			if (route.isGroup)
			{
				if (!FishGroups.TryGetValue(route.fishGroupId, out RENNETRAFishGroupData g) || g.appearTimes == null || g.appearTimes.Count < route.polyLines.Count)
				{
					return false;
				}
				fishId = g.fishId;
			}
			return FishPrices.Count == 0 || FishPrices.ContainsKey(fishId);
		}

		/// <summary>
		/// A new season: the next route group in turn, a schedule every 2-4 s over
		/// scheduleSeconds with 1-2 routes each.
		/// </summary>
		public Season NewSeason(int id, double startTime, int scheduleSeconds, Random rng)
		{
			string name = null;
			var usable = new List<short>();
			for (int tries = 0; tries < groupNames.Count && usable.Count == 0; tries++)
			{
				name = groupNames[nextGroup++ % groupNames.Count];
				foreach (var pair in RouteGroups[name])
				{
					if (IsUsable(pair.Value) && pair.Key >= short.MinValue && pair.Key <= short.MaxValue)
					{
						usable.Add((short)pair.Key);
					}
				}
			}
			if (usable.Count == 0)
			{
				throw new InvalidOperationException("the game world has no usable route");
			}
			usable.Sort();
			var times = new List<short>();
			var routes = new List<short[]>();
			for (int t = 1; t <= Math.Max(1, scheduleSeconds); t += 2 + rng.Next(3))
			{
				int count = Math.Min(usable.Count, 1 + rng.Next(2));
				var pick = new List<short>();
				while (pick.Count < count)
				{
					short r = usable[rng.Next(usable.Count)];
					if (!pick.Contains(r))
					{
						pick.Add(r);
					}
				}
				times.Add((short)t);
				routes.Add(pick.ToArray());
			}
			return new Season(this, id, name, startTime, times.ToArray(), routes);
		}

		private static IEnumerable<string[]> ReadCsv(string file)
		{
			if (!File.Exists(file))
			{
				yield break;
			}
			foreach (string line in File.ReadAllLines(file))
			{
				string l = line.Trim();
				if (l.Length > 0)
				{
					yield return l.Split(',');
				}
			}
		}

		private static int ParseInt(string s)
		{
			int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v);
			return v;
		}
	}

	/// <summary>One expanded fish of a season: Index is its running index (FS bit, EKF id).</summary>
	public class SeasonFish
	{
		public int Index;
		public float SpawnTime;
		public int FishId;
		public DORTAVIOPolyLineData Polyline;
		/// <summary>Seconds on screen: nodes are 0.1 s apart.</summary>
		public float Life;
		public bool Dead;

		/// <summary>Where the fish is at season time t, as RENNETRAFishClient.CalculatePosition does.</summary>
		public RENNETRAVector2 PositionAt(float seasonTime)
		{
			float live = seasonTime - SpawnTime;
			var nodes = Polyline.nodes;
			if (live <= 0)
			{
				return nodes[0];
			}
			if (live >= Life)
			{
				return nodes[nodes.Count - 1];
			}
			float floatIndex = Math.Clamp(live / 0.1f, 0, nodes.Count - 2);
			int i = (int)floatIndex;
			return RENNETRAVector2.Lerp(nodes[i], nodes[i + 1], floatIndex - i);
		}

		public bool IsSwimming(float seasonTime)
		{
			return !Dead && seasonTime >= SpawnTime && seasonTime < SpawnTime + Life;
		}
	}

	public class Season
	{
		public readonly int Id;
		/// <summary>The route group name (EBS "N").</summary>
		public readonly string Name;
		/// <summary>Start on the server clock (EBS "ST").</summary>
		public readonly double StartTime;
		public readonly short[] Times;
		public readonly List<short[]> Routes;
		public readonly List<SeasonFish> Fish = new List<SeasonFish>();
		/// <summary>Season time when the last fish is done.</summary>
		public readonly float Length;

		public Season(GameWorld world, int id, string name, double startTime, short[] times, List<short[]> routes)
		{
			Id = id;
			Name = name;
			StartTime = startTime;
			Times = times;
			Routes = routes;
			// Same loops and order as RENNETRARouteManager.BuildFishData.
			Dictionary<int, RENNETRARouteData> group = world.RouteGroups[name];
			for (int i = 0; i < times.Length; i++)
			{
				float time = times[i];
				foreach (short routeId in routes[i])
				{
					RENNETRARouteData route = group[routeId];
					if (route.isGroup)
					{
						RENNETRAFishGroupData fishGroup = world.FishGroups[route.fishGroupId];
						for (int j = 0; j < route.polyLines.Count; j++)
						{
							Add(time + fishGroup.appearTimes[j], fishGroup.fishId, route.polyLines[j]);
						}
					}
					else
					{
						Add(time, route.fishId, route.polyLines[0]);
					}
				}
			}
			foreach (SeasonFish f in Fish)
			{
				Length = Math.Max(Length, f.SpawnTime + f.Life);
			}
		}

		private void Add(float spawnTime, int fishId, DORTAVIOPolyLineData line)
		{
			Fish.Add(new SeasonFish { Index = Fish.Count, SpawnTime = spawnTime, FishId = fishId, Polyline = line, Life = (line.nodes.Count - 1) * 0.1f });
		}

		public double EndTime { get { return StartTime + Length; } }

		/// <summary>EBS "FS": bit i (LSB first) set = fish i already dead; at least one byte.</summary>
		public byte[] DeadBits()
		{
			var bits = new byte[Math.Max(1, (Fish.Count + 7) / 8)];
			foreach (SeasonFish f in Fish)
			{
				if (f.Dead)
				{
					bits[f.Index / 8] |= (byte)(1 << (f.Index % 8));
				}
			}
			return bits;
		}
	}
}
