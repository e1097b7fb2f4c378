// Stand-in for the game's HTTP API server: the shop. Top-ups are never paid (a store receipt cannot
// be verified here, a card is answered status 4); cash-outs charge diamonds under a daily limit and
// a phone-card stock; transfer codes and coupons move diamonds. Packs come from the client's
// RENNETRAConfigShopPack table.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace RENNETRA.Server
{
	public partial class State
	{
		/// <summary>Most VND one account may cash out per day, cards and MoMo together.</summary>
		public int DailyCashOutLimit = 500000;
		/// <summary>Phone cards in stock by "provider:value"; a key not set holds DefaultCardStock.</summary>
		public readonly Dictionary<string, int> CardStock = new Dictionary<string, int>();
		public int DefaultCardStock = 10;
		/// <summary>Gift codes and their diamonds; each account may use a code once.</summary>
		public readonly Dictionary<string, int> Coupons = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase) { { "GIFT100", 100 } };
		public readonly Dictionary<string, TransferCode> TransferCodes = new Dictionary<string, TransferCode>();
		/// <summary>Top-up transactions (all unpaid) by id.</summary>
		public readonly Dictionary<int, Account> TopUps = new Dictionary<int, Account>();
	}

	public partial class Account
	{
		public readonly List<CashOut> CashOuts = new List<CashOut>();
		public readonly HashSet<string> UsedCoupons = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
	}

	/// <summary>A cash-out: a phone card (Provider 1-3) or a MoMo transfer (Provider 0, Phone).</summary>
	public class CashOut
	{
		public DateTime Time;
		public int Provider, Cash;
		public string Serial, Code, Expires, Phone;
	}

	public class TransferCode
	{
		public string Code;
		public int Amount, Status;
		public DateTime Created;
		public Account Owner;
	}
}

namespace RENNETRA.Server.Api
{
	public static class ShopApi
	{
		// Tab ids of RENNETRAShopTabType.
		private const int GooglePlay = 3, CardExchange = 6, MomoExchange = 8, DiamondToCode = 9, GoldGooglePlay = 14;
		private const string TimeFormat = "dd-MM-yyyy HH:mm:ss";

		public static void Register(Router r)
		{
			r.Post("/api/top-up-by-google-play/", q => TopUpByStore(q, GooglePlay));
			r.Post("/api/top-up-gold-by-google-play/", q => TopUpByStore(q, GoldGooglePlay));
			r.Post("/api/top-up-by-card/", TopUpByCard);
			r.Post("/api/top-up-gold-by-card/", TopUpByCard);
			r.Post("/api/top-up-close/", TopUpClose);
			r.Post("/api/cash-out/", CashOutCard);
			r.Post("/api/cash-out-momo/", CashOutMomo);
			r.Post("/api/cash-out-history/", CashOutHistory);
			r.Post("/api/create-transfer-code/", CreateTransferCode);
			r.Post("/api/use-transfer-code/", UseTransferCode);
			r.Post("/api/transfer-code-history/", TransferCodeHistory);
			r.Post("/api/coupon/", Coupon);
		}

		/// <summary>No store can be asked to verify the purchase token here, so every receipt is invalid.</summary>
		private static ApiReply TopUpByStore(ApiRequest req, int tab)
		{
			req.Auth();
			if (Pack(req, tab) == null)
			{
				throw new ApiError(135, "shop item not found");
			}
			throw new ApiError(138, "receipt invalid");
		}

		/// <summary>No card gateway answers here: the card is recorded as a failed (status 4) top-up.</summary>
		private static ApiReply TopUpByCard(ApiRequest req)
		{
			Account account = req.Auth();
			if (req.Int("provider") < 1 || req.Int("provider") > 3)
			{
				throw new ApiError(131, "provider not found");
			}
			req.Need("serial");
			req.Need("code");
			int id = req.State.TopUps.Count + 1;
			req.State.TopUps[id] = account;
			return ApiReply.Ok(new Dictionary<string, object> { { "status", 4 }, { "transaction_id", id }, { "coin", 0 }, { "cash", 0 }, { "bonus", 0 }, { "referral_reward", 0 } });
		}

		private static ApiReply TopUpClose(ApiRequest req)
		{
			Account account = req.Auth();
			if (!req.State.TopUps.TryGetValue(req.Int("transaction_id"), out Account owner))
			{
				throw new ApiError(132, "transaction not found");
			}
			if (owner != account)
			{
				throw new ApiError(133, "transaction not own");
			}
			throw new ApiError(134, "only a paid transaction can be closed");
		}

		private static ApiReply CashOutCard(ApiRequest req)
		{
			int provider = req.Int("provider");
			if (provider < 1 || provider > 3)
			{
				return Refuse(400);
			}
			return CashOut(req, "CardCashOut", CardExchange, new CashOut { Provider = provider });
		}

		private static ApiReply CashOutMomo(ApiRequest req)
		{
			string phone = req.Str("phone_number") ?? "";
			if (phone.Length < 10 || phone.Length > 12 || phone[0] != '0' || !phone.All(char.IsDigit))
			{
				return Refuse(400);
			}
			return CashOut(req, "MoMoCashOut", MomoExchange, new CashOut { Phone = phone });
		}

		/// <summary>
		/// Charges the pack's diamonds for its cash value. Refusals carry no message, so the game shows
		/// its own text (121 and 127 filled in by the game).
		/// </summary>
		private static ApiReply CashOut(ApiRequest req, string feature, int tab, CashOut cashOut)
		{
			Account account = req.Auth();
			State s = req.State;
			if (!s.Config.Feature.TryGetValue(feature, out bool on) || !on)
			{
				return Refuse(603);
			}
			string[] pack = Pack(req, tab);
			if (pack == null)
			{
				return Refuse(123);
			}
			int price = ParseInt(pack[4]);
			cashOut.Cash = (int)float.Parse(pack[6], CultureInfo.InvariantCulture);
			cashOut.Time = DateTime.Now;
			if (account.Diamond < price)
			{
				return Refuse(122);
			}
			if (account.CashOuts.Where(c => c.Time.Date == DateTime.Today).Sum(c => c.Cash) + cashOut.Cash > s.DailyCashOutLimit)
			{
				return Refuse(127, new Dictionary<string, object> { { "exchange_limit", s.DailyCashOutLimit } });
			}
			if (cashOut.Phone == null)
			{
				string key = cashOut.Provider + ":" + cashOut.Cash;
				int stock = s.CardStock.TryGetValue(key, out int n) ? n : s.DefaultCardStock;
				if (stock <= 0)
				{
					return Refuse(121);
				}
				s.CardStock[key] = stock - 1;
				cashOut.Serial = s.Random.NextInt64(10000000000L, 99999999999L).ToString(CultureInfo.InvariantCulture);
				cashOut.Code = s.Random.NextInt64(1000000000000L, 9999999999999L).ToString(CultureInfo.InvariantCulture);
				cashOut.Expires = cashOut.Time.AddYears(1).ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
			}
			account.Diamond -= price;
			account.CashOuts.Add(cashOut);
			s.Changed(account);
			return ApiReply.Ok(null);
		}

		/// <summary>Card rows {time, card}, MoMo rows {phone_number, transaction_id, status 1 (pending), cash, time}; newest first.</summary>
		private static ApiReply CashOutHistory(ApiRequest req)
		{
			return ApiReply.Ok(req.Auth().CashOuts.OrderByDescending(c => c.Time).Select(c => c.Phone == null
				? new Dictionary<string, object>
				{
					{ "time", Time(c.Time) },
					{ "card", new Dictionary<string, object> { { "serial", c.Serial }, { "code", c.Code }, { "amount", c.Cash }, { "expires", c.Expires }, { "provider", c.Provider } } }
				}
				: new Dictionary<string, object> { { "phone_number", c.Phone }, { "transaction_id", "" }, { "status", 1 }, { "cash", c.Cash }, { "time", Time(c.Time) } }).ToList());
		}

		private static ApiReply CreateTransferCode(ApiRequest req)
		{
			Account account = req.Auth();
			State s = req.State;
			if (!s.Config.Feature.TryGetValue("Transfer", out bool on) || !on)
			{
				throw new ApiError(603, "feature disabled");
			}
			string[] pack = Pack(req, DiamondToCode);
			if (pack == null)
			{
				throw new ApiError(400, "exchange item not found");
			}
			int amount = ParseInt(pack[4]);
			if (amount <= 0 || account.Diamond < amount)
			{
				throw new ApiError(161, "not enough diamonds");
			}
			string code;
			do
			{
				code = State.NewToken(4).ToUpperInvariant();
			} while (s.TransferCodes.ContainsKey(code));
			s.TransferCodes[code] = new TransferCode { Code = code, Amount = amount, Created = DateTime.Now, Owner = account };
			account.Diamond -= amount;
			s.Changed(account);
			return ApiReply.Ok(new Dictionary<string, object> { { "code", code }, { "amount", amount } });
		}

		private static ApiReply UseTransferCode(ApiRequest req)
		{
			Account account = req.Auth();
			if (!req.State.TransferCodes.TryGetValue(req.Need("code").Trim().ToUpperInvariant(), out TransferCode code))
			{
				throw new ApiError(400, "transfer code not found");
			}
			if (code.Status != 0)
			{
				throw new ApiError(code.Status == 1 ? 162 : 163, "transfer code used or locked");
			}
			code.Status = 1;
			account.Diamond += code.Amount;
			req.State.Changed(account);
			return ApiReply.Ok(new Dictionary<string, object> { { "amount", code.Amount } });
		}

		/// <summary>The codes the player made: {code, amount, create_time, status 0 ready / 1 used / 2 locked}.</summary>
		private static ApiReply TransferCodeHistory(ApiRequest req)
		{
			Account account = req.Auth();
			return ApiReply.Ok(req.State.TransferCodes.Values.Where(c => c.Owner == account).Select(c => new Dictionary<string, object>
			{
				{ "code", c.Code }, { "amount", c.Amount }, { "create_time", Time(c.Created) }, { "status", c.Status }
			}).ToList());
		}

		private static ApiReply Coupon(ApiRequest req)
		{
			Account account = req.Auth();
			string coupon = req.Need("coupon_code").Trim();
			if (!req.State.Coupons.TryGetValue(coupon, out int amount) || !account.UsedCoupons.Add(coupon))
			{
				throw new ApiError(110, "coupon invalid");
			}
			account.Diamond += amount;
			req.State.Changed(account);
			return ApiReply.Ok(null);
		}

		/// <summary>The pack row (paymentSystem, tabId, itemId, itemType, baseValue, bonusValue, cashValue, ...) of exchange_item or shop_item on that tab, else null.</summary>
		private static string[] Pack(ApiRequest req, int tab)
		{
			string item = req.Str("exchange_item") ?? req.Str("shop_item");
			string dir = req.Server.World.ResourcesDir ?? GameWorld.FindResources(null);
			return File.ReadAllLines(Path.Combine(dir, "RENNETRA/Config/RENNETRAConfigShopPack.txt")).Select(line => line.Split(','))
				.FirstOrDefault(f => f.Length > 7 && f[2] == item && ParseInt(f[1]) == tab);
		}

		/// <summary>An error reply whose data has no message, so the game shows its own text.</summary>
		private static ApiReply Refuse(int code, Dictionary<string, object> data = null)
		{
			return ApiReply.Json(new Dictionary<string, object> { { "code", code }, { "data", data ?? new Dictionary<string, object>() } });
		}

		private static int ParseInt(string s)
		{
			int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v);
			return v;
		}

		private static string Time(DateTime t)
		{
			return t.ToString(TimeFormat, CultureInfo.InvariantCulture);
		}
	}
}
