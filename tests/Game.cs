using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using RENNETRA.Host;
using RENNETRA.Server;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RENNETRA.Tests
{
	/// <summary>
	/// The game as the host runs it, against the server stand-in started in this process: each
	/// test starts from a fresh device (empty PlayerPrefs) and the splash scene, and runs the engine
	/// loop in real time.
	/// </summary>
	public static class Game
	{
		public static readonly StandInServer Server = new StandInServer();
		public static readonly int HttpPort = FreePort(), SfsPort = FreePort();
		private static readonly string root = Path.Combine(Path.GetTempPath(), "rennetra-tests-" + Process.GetCurrentProcess().Id);

		static Game()
		{
			string resources = Path.Combine(root, "Resources");
			CopyDirectory(Path.Combine(AppContext.BaseDirectory, "Resources"), resources);
			string manifest = Path.Combine(resources, "RENNETRA", "AppManifest.json");
			File.WriteAllText(manifest, File.ReadAllText(manifest).Replace("http://127.0.0.1:18090", "http://127.0.0.1:" + HttpPort));
			UnityEngine.Resources.RootPath = resources;
			Facebook.Unity.FB.StandInRequestsFolder = Path.Combine(root, "fb-requests");
			Server.Verbose = false;
			Server.Start(HttpPort, SfsPort, resources);
			Scenes.Register();
			Commands.RunFor = RunFor;
		}

		/// <summary>
		/// A new device: engine reset, empty data folder, the splash scene loading.
		/// </summary>
		public static void Start()
		{
			Quit();
			Facebook.Unity.FB.StandInReset();
			NewDevice();
			SceneManager.LoadScene(RENNETRAScene.Splash);
		}

		/// <summary>
		/// The same device started again: the saved profile stays.
		/// </summary>
		public static void Restart()
		{
			Quit();
			SceneManager.LoadScene(RENNETRAScene.Splash);
		}

		/// <summary>
		/// The earlier run of the game quits (its game-server connection closes) and the engine is
		/// emptied.
		/// </summary>
		private static void Quit()
		{
			EngineLoop.Quit();
			EngineLoop.Reset();
		}

		public static void NewDevice()
		{
			Application.SetPersistentDataPath(Path.Combine(root, "device-" + Guid.NewGuid().ToString("N")));
		}

		public static void RunFor(float seconds)
		{
			Stopwatch clock = Stopwatch.StartNew();
			double last = 0;
			do
			{
				Thread.Sleep(15);
				double now = clock.Elapsed.TotalSeconds;
				EngineLoop.Tick((float)(now - last));
				last = now;
			} while (clock.Elapsed.TotalSeconds < seconds);
		}

		/// <summary>
		/// Runs the loop until the condition holds; fails the test after the timeout.
		/// </summary>
		public static void RunUntil(Func<bool> condition, float timeout = 15f, string what = null)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!condition())
			{
				Assert.True(clock.Elapsed.TotalSeconds < timeout, "timed out waiting for " + (what ?? "the condition"));
				RunFor(0.05f);
			}
		}

		public static string Scene
		{
			get { return SceneManager.GetActiveScene().name; }
		}

		public static void WaitForScene(string scene, float timeout = 20f)
		{
			RunUntil(() => Scene == scene, timeout, "scene " + scene);
			RunFor(0.3f);
		}

		/// <summary>
		/// Boots a new device and logs in as a new guest from the login scene.
		/// </summary>
		public static void StartAsGuest()
		{
			Start();
			WaitForScene(RENNETRAScene.Login);
			Click("@BtnPlayNow");
			WaitForScene(RENNETRAScene.MainMenu);
			RunUntil(() => Find("@DiamondContent") != null, what: "the menu showing the profile");
		}

		/// <summary>
		/// A player's click, as the host's click command does it; fails when there is no such object.
		/// </summary>
		public static void Click(string name, string under = null)
		{
			string output = Commands.Run("click " + name + (under == null ? "" : " " + under));
			Assert.StartsWith("clicked", output);
		}

		public static GameObject Find(string name)
		{
			return Commands.Find(name);
		}

		/// <summary>
		/// The text of the newest active label of that name.
		/// </summary>
		public static string Label(string name)
		{
			GameObject label = Find(name);
			Assert.True(label != null, "no active label " + name);
			return label.GetComponent<UILabel>().text;
		}

		/// <summary>
		/// The message of the newest open message box, or null.
		/// </summary>
		public static string Message()
		{
			GameObject box = Find("BCDXGUIMessageDialog");
			return box == null ? null : box.GetComponent<BCDXGUIMessageDialog>().FindChild<UILabel>("@Message").text;
		}

		/// <summary>
		/// Changes the server stand-in's state for one test; ResetServer sets the defaults back.
		/// </summary>
		public static void Configure(Action<State> change)
		{
			lock (Server.State.Lock)
			{
				change(Server.State);
			}
		}

		public static void ResetServer()
		{
			Configure(s =>
			{
				s.Config = new AppConfig();
				s.Boot = new Server.Api.BootSettings();
				s.BannedNames.Clear();
				s.WelcomeMessages.Clear();
				s.Files.Clear();
			});
		}

		public static string Text(int id)
		{
			return ManualSingletonMono<RENNETRALocalization>.instance.GetString(id);
		}

		/// <summary>
		/// The signed-in player's username.
		/// </summary>
		public static string Me
		{
			get { return SingletonMono<RENNETRAUserAuthenticator>.instance.UserName; }
		}

		/// <summary>
		/// My player on the game server, read under its lock.
		/// </summary>
		public static T Player<T>(Func<RENNETRA.Server.Sfs.SfsUser, T> read)
		{
			lock (Server.State.Lock)
			{
				return read(Server.Sfs.FindUser(Server.State.Accounts[Me]));
			}
		}

		/// <summary>
		/// A typed command, as the host takes it.
		/// </summary>
		public static string Command(string line)
		{
			return Commands.Run(line);
		}

		public static RENNETRA.Server.Account Account(string username)
		{
			lock (Server.State.Lock)
			{
				return Server.State.Accounts[username];
			}
		}

		private static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		private static void CopyDirectory(string from, string to)
		{
			foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
			{
				string target = Path.Combine(to, Path.GetRelativePath(from, file));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target, true);
			}
		}
	}
}
