using System;
using System.Reflection;

public static class BCDXAPIServerHelpers
{
	/// <summary>
	/// Families of error codes without a text of their own, by name prefix, and their common text.
	/// </summary>
	private static readonly string[][] familyTexts = {
		new[] { "HTTP_", "CANNOT_CONNECT_API_SERVER" },
		new[] { "AUTH_FACEBOOK", "FACEBOOK_AUTHENTICATION_FAILED" },
		new[] { "FACEBOOK_", "FACEBOOK_AUTHENTICATION_FAILED" },
		new[] { "AUTH_DISPLAY_NAME", "AUTH_CANNOT_CHANGE_DISPLAY_NAME" },
		new[] { "AUTH_", "AUTHENTICATION_FAILED" },
		new[] { "COUPON_", "COUPON_FAILED" },
		new[] { "CASH_OUT_", "CASH_OUT_PARAMS_ERROR" },
		new[] { "TOP_UP_", "PAYMENT_FAILED" },
	};

	/// <summary>
	/// The player's text for an error code: the RENNETRAStringConst text of the same name (store
	/// errors drop their TOP_UP_ prefix and may be shortened word by word from the end, so
	/// TOP_UP_IAP_INIT_FAILED_OR_NOT_SUPPORT reads IAP_INIT_FAILED), else its family's text.
	/// </summary>
	public static string ToLocalizedString(this BCDXAPIServerErrorCodes code)
	{
		foreach (string name in Enum.GetNames(typeof(BCDXAPIServerErrorCodes)))
		{
			if ((BCDXAPIServerErrorCodes)Enum.Parse(typeof(BCDXAPIServerErrorCodes), name) != code)
			{
				continue;
			}
			int? id = FindText(name);
			if (name.StartsWith("TOP_UP_IAP_"))
			{
				for (string shorter = name.Substring(6); id == null && shorter.LastIndexOf('_') > 0; shorter = shorter.Substring(0, shorter.LastIndexOf('_')))
				{
					id = FindText(shorter);
				}
			}
			if (id == null)
			{
				foreach (string[] family in familyTexts)
				{
					if (id == null && name.StartsWith(family[0]))
					{
						id = FindText(family[1]);
					}
				}
			}
			if (id != null)
			{
				return ManualSingletonMono<RENNETRALocalization>.instance.GetString(id.Value);
			}
		}
		return code.ToString() + " (" + (int)code + ")";
	}

	private static int? FindText(string name)
	{
		FieldInfo field = typeof(RENNETRAStringConst).GetField(name, BindingFlags.Public | BindingFlags.Static);
		return field == null ? (int?)null : (int)field.GetRawConstantValue();
	}
}
