/*
 * Checks that the precompiled serializer ZenveRen writes byte for byte what protobuf-net's runtime
 * model writes for LanveNor and its two narrower types, and that it reads the bytes back complete.
 * Each comparison serializes the same object with both models through Bytes. The other tests cover
 * RENNETRAVector2's maths and a JSON round trip of AppManifest.
 */
using System.Collections.Generic;
using System.IO;
using Pelnevel.Build;
using ProtoBuf.Meta;
using Xunit;

namespace RENNETRA.Tests
{
	/// <summary>
	/// The game-world data model (LanveNor) and its precompiled serializer (ZenveRen), and the app manifest (Pelnevel.Build).
	/// </summary>
	public class DataModelTests
	{
		private static RENNETRAVector2 V(float x, float y)
		{
			return new RENNETRAVector2 { x = x, y = y };
		}

		/// <summary>
		/// Builds a small world that puts at least one entry in each list: route 5 points to fish 3
		/// and fish group 4, and season 6 schedules route 5 twice in route group RG01.
		/// </summary>
		private static LanveNor World()
		{
			return new LanveNor
			{
				view = new RENNETRAViewData { topLeft = V(-12, 7), bottomRight = V(12, -7) },
				players = new List<RENNETRAPlayerData> { new RENNETRAPlayerData { id = 1, weaponPosition = V(0, -7) } },
				weapons = new List<RENNETRAWeaponData> { new RENNETRAWeaponData { id = 2, barrelDistance = 1.5f } },
				fishes = new List<RENNETRAFishData> { new RENNETRAFishData { id = 3, colliderNodes = new List<RENNETRAFastColliderNode> { new RENNETRAFastColliderNode { firstPt = V(-1, 0), lastPt = V(1, 0), radius = 0.5f } } } },
				fishGroups = new List<RENNETRAFishGroupData> { new RENNETRAFishGroupData { id = 4, fishId = 3, appearTimes = new List<float> { 0, 0.5f } } },
				samplingInterval = 0.1f,
				routeGroups = new List<RENNETRARouteGroupData> { new RENNETRARouteGroupData { routeGroupName = "RG01", routes = new List<RENNETRARouteData> {
					new RENNETRARouteData { id = 5, isGroup = true, fishId = 3, fishGroupId = 4, polyLines = new List<DORTAVIOPolyLineData> { new DORTAVIOPolyLineData { nodes = new List<RENNETRAVector2> { V(-13, 0), V(13, 1) } } } } } } },
				seasons = new List<RENNETRASeasonData> { new RENNETRASeasonData { id = 6, isRandom = true, totalTime = 40, routeGroupName = "RG01",
					routeSchedules = new List<RENNETRARouteScheduleData> { new RENNETRARouteScheduleData { time = 2, routeIds = new List<int> { 5, 5 } } } } }
			};
		}

		/// <summary>
		/// Serializes into a new MemoryStream and returns everything written, so two models can be
		/// compared byte for byte.
		/// </summary>
		private static byte[] Bytes(TypeModel model, object value)
		{
			MemoryStream stream = new MemoryStream();
			model.Serialize(stream, value);
			return stream.ToArray();
		}

		[Fact]
		public void PrecompiledModelWritesTheRuntimeModelsBytesAndReadsThemBackWhole()
		{
			// RuntimeTypeModel.Create gives a new model that reads the types' attributes at run
			// time; it is the reference the precompiled output must match.
			TypeModel precompiled = new ZenveRen(), runtime = RuntimeTypeModel.Create();
			LanveNor world = World();
			byte[] bytes = Bytes(precompiled, world);
			Assert.Equal(Bytes(runtime, world), bytes);

			LanveNor read = (LanveNor)precompiled.Deserialize(new MemoryStream(bytes), null, typeof(LanveNor));
			// Writing the read object with the runtime model gives the same bytes, so reading
			// dropped no field.
			Assert.Equal(bytes, Bytes(runtime, read));
			Assert.Equal(0.5f, read.fishGroups[0].appearTimes[1]);
			Assert.Equal(13, read.routeGroups[0].routes[0].polyLines[0].nodes[1].x);

			LanveNorClient client = new LanveNorClient { routeGroups = world.routeGroups, fishGroups = world.fishGroups };
			LanveNorWeb web = new LanveNorWeb { weapons = world.weapons, fishes = world.fishes };
			Assert.Equal(Bytes(runtime, client), Bytes(precompiled, client));
			Assert.Equal(Bytes(runtime, web), Bytes(precompiled, web));

			// Reading into an existing instance appends to its lists.
			precompiled.Deserialize(new MemoryStream(Bytes(precompiled, client)), client, typeof(LanveNorClient));
			// The client already held one route group, and reading one more into it appends rather
			// than replaces, so the count becomes 2.
			Assert.Equal(2, client.routeGroups.Count);
		}

		[Fact]
		public void VectorMaths()
		{
			RENNETRAVector2 from = V(0, 0), to = V(10, 4);
			// Lerp clamps t to the range 0 to 1 and then returns the endpoint instance itself: -1
			// gives from and 2 gives to.
			Assert.Same(from, RENNETRAVector2.Lerp(from, to, -1));
			Assert.Same(to, RENNETRAVector2.Lerp(from, to, 2));
			RENNETRAVector2 quarter = RENNETRAVector2.Lerp(from, to, 0.25f);
			// A quarter of the way from (0, 0) to (10, 4) is (2.5, 1).
			Assert.Equal((2.5f, 1f), (quarter.x, quarter.y));

			RENNETRAVector2 v = V(3, 4);
			Assert.Equal(25, v.SqrMagnitude());
			Assert.Equal(5, v.Magnitude());
			// Normalize changes the vector in place and returns the same instance: (3, 4) divided
			// by its length 5 becomes (0.6, 0.8).
			Assert.Same(v, v.Normalize());
			Assert.Equal((0.6f, 0.8f), (v.x, v.y));
			RENNETRAVector2 zero = V(0, 0).Normalize();
			// A zero vector stays (0, 0) instead of dividing by a zero length.
			Assert.Equal((0f, 0f), (zero.x, zero.y));

			RENNETRAVector2 difference = to - V(1, 1);
			Assert.Equal((9f, 3f), (difference.x, difference.y));
			// ToVector3 puts y into z and sets y to 0: (2, 5) becomes (2, 0, 5).
			Assert.Equal(new UnityEngine.Vector3(2, 0, 5), V(2, 5).ToVector3());
		}

		[Fact]
		public void ManifestLoadsAndSavesItsPrivateFieldsAndVersionStrings()
		{
			// JSON field names such as appCode map onto private fields; buildName is absent here,
			// so BuildName is null.
			AppManifest manifest = AppManifest.Load<AppManifest>("{\"appCode\":\"fish\",\"isProduction\":true,\"version\":{\"major\":1,\"minor\":2,\"patch\":3,\"buildNumber\":45,\"gitHash\":\"a1b2\"}}");
			Assert.Equal("fish", manifest.AppCode);
			Assert.True(manifest.IsProduction);
			Assert.Null(manifest.BuildName);
			Assert.Equal("1.2.3", manifest.Version.VersionString);
			// VersionStringFull joins major, minor, patch, buildNumber and gitHash with dots,
			// while VersionString stops after patch.
			Assert.Equal("1.2.3.45.a1b2", manifest.Version.VersionStringFull);

			manifest.BuildName = "RC";
			// Saving and loading again keeps the BuildName set after the first load, as well as
			// the version.
			AppManifest again = AppManifest.Load<AppManifest>(manifest.Save());
			Assert.Equal("RC", again.BuildName);
			Assert.Equal("1.2.3.45.a1b2", again.Version.VersionStringFull);
		}
	}
}
