// Stand-in for the game's servers: the one in-memory state shared by the HTTP API and the
// SmartFox part. Partial, so each area may add its own collections in its own file.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Cryptography;

namespace RENNETRA.Server
{
	public partial class State
	{
		/// <summary>Every HTTP handler and every SmartFox message runs under this lock.</summary>
		public readonly object Lock = new object();

		private readonly Stopwatch clock = Stopwatch.StartNew();
		private int accountCounter;

		/// <summary>The server clock: seconds since start + 1000 (always > 0, small enough for float).</summary>
		public double Now { get { return clock.Elapsed.TotalSeconds + 1000.0; } }

		public Random Random = new Random();
		public AppConfig Config = new AppConfig();
		public Api.BootSettings Boot = new Api.BootSettings();
		/// <summary>Data files served under /files/ in place of the client's own.</summary>
		public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

		// Where the game server is (the bootstrap reply); set by StandInServer.Start.
		public string GameServerHost = "127.0.0.1";
		public int GameServerPort = 19933;
		public string GameServerZone = "RENNETRA";
		public int HttpPort = 18090;

		// Accounts and tokens.
		public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>(StringComparer.Ordinal);
		public readonly Dictionary<string, Account> AccessTokens = new Dictionary<string, Account>(StringComparer.Ordinal);
		public readonly Dictionary<string, Account> RefreshTokens = new Dictionary<string, Account>(StringComparer.Ordinal);
		public int StartDiamonds = 1000;
		public int StartTrialGold = 0;

		// Game rules of the SmartFox part.
		/// <summary>Kill chance of one shot on the fish it picks = KillFactor × bulletPrice / fish price (at most 1).</summary>
		public double KillFactor = 0.9;
		/// <summary>Seconds between a shot's time and the kill time sent in EKF.</summary>
		public double BulletFlightTime = 0.2;
		/// <summary>Seconds of schedule in one season; the season lasts until its last fish is done.</summary>
		public int SeasonScheduleSeconds = 40;
		/// <summary>Screen area where a fish can be shot (x/z plane).</summary>
		public float ScreenHalfWidth = 12f, ScreenHalfHeight = 7f;
		public double BetBotDelay = 5.0, BetCountdown = 3.0, BetDuration = 60.0;

		/// <summary>Called (under Lock) when an account's balances changed outside the game rooms, so the
		/// SmartFox part re-sends the player's coins.</summary>
		public Action<Account> AccountChanged;

		public void Changed(Account account)
		{
			if (AccountChanged != null && account != null)
			{
				AccountChanged(account);
			}
		}

		public static string NewToken(int bytes = 24)
		{
			return Convert.ToHexString(RandomNumberGenerator.GetBytes(bytes)).ToLowerInvariant();
		}

		public Account CreateAccount(string prefix)
		{
			accountCounter++;
			string username;
			do
			{
				username = prefix + NewToken(4);
			} while (Accounts.ContainsKey(username));
			var account = new Account
			{
				Username = username,
				DisplayName = "Player" + (1000 + accountCounter),
				Diamond = StartDiamonds,
				TrialGold = StartTrialGold,
				ReferralCode = NewToken(3).ToUpperInvariant(),
				Created = DateTime.UtcNow
			};
			Accounts[username] = account;
			foreach (var message in WelcomeMessages)
			{
				AddMessage(account, message.type, message.text);
			}
			return account;
		}

		public Account FindAccount(string username)
		{
			if (username == null)
			{
				return null;
			}
			Accounts.TryGetValue(username, out Account account);
			return account;
		}

		public Account FindByAccessToken(string token)
		{
			if (token == null)
			{
				return null;
			}
			AccessTokens.TryGetValue(token, out Account account);
			return account;
		}

		public Account FindByDisplayName(string displayName)
		{
			foreach (Account a in Accounts.Values)
			{
				if (string.Equals(a.DisplayName, displayName, StringComparison.OrdinalIgnoreCase))
				{
					return a;
				}
			}
			return null;
		}

		/// <summary>
		/// Gives the account a new token pair. After a login its earlier tokens stop working; after
		/// a refresh only the refresh token does, and the earlier access tokens stay valid.
		/// </summary>
		public void IssueTokens(Account account, bool refresh = false)
		{
			if (refresh)
			{
				RefreshTokens.Remove(account.RefreshToken);
			}
			else
			{
				RevokeTokens(account);
			}
			account.AccessToken = NewToken();
			account.RefreshToken = NewToken();
			AccessTokens[account.AccessToken] = account;
			RefreshTokens[account.RefreshToken] = account;
		}

		public void RevokeTokens(Account account)
		{
			foreach (string token in new List<string>(AccessTokens.Keys))
			{
				if (AccessTokens[token] == account)
				{
					AccessTokens.Remove(token);
				}
			}
			if (account.RefreshToken != null)
			{
				RefreshTokens.Remove(account.RefreshToken);
			}
			account.AccessToken = null;
			account.RefreshToken = null;
		}
	}

	public partial class Account
	{
		public string Username;
		public string DisplayName;
		public int Diamond;
		public int TrialGold;
		/// <summary>Facebook user id (from the Facebook stand-in token), null for a guest.</summary>
		public string FacebookId;
		public string ReferralCode;
		public bool Banned;
		/// <summary>Last gun chosen in a game room.</summary>
		public int Weapon = 1;
		public string AccessToken;
		public string RefreshToken;
		public DateTime Created;
		/// <summary>Push registration ids by app id.</summary>
		public readonly Dictionary<string, string> NotificationIds = new Dictionary<string, string>();

		public bool IsGuest { get { return FacebookId == null; } }
	}

	/// <summary>What GET /api/app-config/{app_code}/ answers.</summary>
	public class AppConfig
	{
		/// <summary>Where the data files are downloaded from; null = this server's /files/.</summary>
		public string BaseUrl;
		/// <summary>File names of the downloadable tables; null = not sent, the bundled ones load.</summary>
		public string ConfigFish, ConfigGun;
		public int[] BetRates = { 1, 2, 5, 10 };
		public int[] TrialBetRates = { 1 };
		public double BetCommissionRate = 0.05;
		public int[] BetModeAmounts = { 10, 20, 50, 100 };
		public string ConfigGameWorld = "gameworld";
		public Dictionary<string, bool> Feature = new Dictionary<string, bool>
		{
			{ "CardCashOut", true }, { "MoMoCashOut", true }, { "Transfer", true }, { "BetMode", true },
			{ "Referral", true }, { "TrialMode", true }, { "BetInvitation", true }
		};
	}
}
