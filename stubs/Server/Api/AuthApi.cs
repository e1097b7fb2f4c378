// Stand-in for the game's HTTP API server: accounts, logins, tokens and the profile.
using System;
using System.Collections.Generic;

namespace RENNETRA.Server.Api
{
	public static class AuthApi
	{
		public const string FacebookTokenPrefix = "FBTOKEN-";

		public static void Register(Router r)
		{
			r.Post("/api/guest-account/", GuestAccount);
			r.Post("/api/login-guest/", LoginGuest);
			r.Post("/api/login-facebook/", LoginFacebook);
			r.Post("/api/refresh-token/", RefreshToken);
			r.Post("/api/profile/", Profile);
			r.Get("/api/update-display-name/", UpdateDisplayName);
			r.Post("/api/notification-register/", NotificationRegister);
		}

		private static ApiReply GuestAccount(ApiRequest req)
		{
			Account account = req.State.CreateAccount("guest_");
			req.State.IssueTokens(account);
			return ApiReply.Ok(new Dictionary<string, object>
			{
				{ "username", account.Username },
				{ "display_name", account.DisplayName },
				{ "access_token", account.AccessToken },
				{ "refresh_token", account.RefreshToken }
			});
		}

		private static ApiReply LoginGuest(ApiRequest req)
		{
			Account account = req.State.FindAccount(req.Need("username"));
			if (account == null || !account.IsGuest)
			{
				throw new ApiError(102, "account not found");
			}
			req.State.IssueTokens(account);
			return ApiReply.Ok(Tokens(account));
		}

		/// <summary>
		/// facebook_id carries the Facebook token (the game sends the token twice). The Facebook user
		/// id is the part after "FBTOKEN-" up to the next '-'. A known id logs in; otherwise a guest
		/// account named by prev_username is linked to it (is_link true), or a new account is made.
		/// </summary>
		private static ApiReply LoginFacebook(ApiRequest req)
		{
			string fbUserId = FacebookUserId(req.Str("facebook_id")) ?? FacebookUserId(req.Str("facebook_token"));
			if (fbUserId == null)
			{
				throw new ApiError(160, "invalid facebook token");
			}
			State s = req.State;
			Account account = null;
			foreach (Account a in s.Accounts.Values)
			{
				if (a.FacebookId == fbUserId)
				{
					account = a;
					break;
				}
			}
			bool isLink = false;
			if (account == null)
			{
				Account previous = s.FindAccount(req.Str("prev_username"));
				if (previous != null && previous.IsGuest)
				{
					account = previous;
					isLink = true;
				}
				else
				{
					account = s.CreateAccount("fb_");
				}
				account.FacebookId = fbUserId;
			}
			s.IssueTokens(account);
			Dictionary<string, object> data = Tokens(account);
			data["username"] = account.Username;
			data["display_name"] = account.DisplayName;
			data["suggest_display_name"] = account.DisplayName;
			data["is_link"] = isLink;
			return ApiReply.Ok(data);
		}

		/// <summary>"FBTOKEN-100001-1a2b3c4d" gives "100001"; anything else gives null.</summary>
		public static string FacebookUserId(string token)
		{
			if (token == null || !token.StartsWith(FacebookTokenPrefix, StringComparison.Ordinal))
			{
				return null;
			}
			string[] parts = token.Split('-');
			return parts.Length >= 2 && parts[1].Length > 0 ? parts[1] : null;
		}

		private static ApiReply RefreshToken(ApiRequest req)
		{
			string token = req.Need("refresh_token");
			if (!req.State.RefreshTokens.TryGetValue(token, out Account account))
			{
				throw new ApiError(105, "invalid refresh token");
			}
			req.State.IssueTokens(account, true);
			return ApiReply.Ok(Tokens(account));
		}

		private static ApiReply Profile(ApiRequest req)
		{
			return ApiReply.Ok(ProfileData(req.State, req.Auth()));
		}

		/// <summary>The profile reply's data; other areas may add keys here.</summary>
		public static Dictionary<string, object> ProfileData(State s, Account account)
		{
			return new Dictionary<string, object>
			{
				{ "username", account.Username },
				{ "display_name", account.DisplayName },
				{ "name", account.DisplayName },
				{ "referral_code", account.ReferralCode },
				{ "avatar", null },
				{ "diamond", account.Diamond },
				{ "trial_gold", account.TrialGold },
				{ "referrer", account.Referrer == null ? null : ReferralApi.Player(account.Referrer) }
			};
		}

		private static ApiReply UpdateDisplayName(ApiRequest req)
		{
			Account account = req.Auth();
			string name = (req.Str("display_name") ?? "").Trim();
			if (name.Length == 0 || name.Length > 32)
			{
				throw new ApiError(400, "bad display_name");
			}
			Account other = req.State.FindByDisplayName(name);
			if (other != null && other != account)
			{
				throw new ApiError(106, "display name already used");
			}
			account.DisplayName = name;
			req.State.Changed(account);
			return ApiReply.Ok(new Dictionary<string, object> { { "display_name", name } });
		}

		private static ApiReply NotificationRegister(ApiRequest req)
		{
			Account account = req.Auth();
			string appId = req.Str("app_id") ?? "";
			account.NotificationIds[appId] = req.Need("registration_id");
			return ApiReply.Ok(new Dictionary<string, object> { { "id", account.Username + ":" + appId } });
		}

		private static Dictionary<string, object> Tokens(Account account)
		{
			return new Dictionary<string, object>
			{
				{ "access_token", account.AccessToken },
				{ "refresh_token", account.RefreshToken }
			};
		}
	}
}
