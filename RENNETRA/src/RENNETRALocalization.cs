using UnityEngine;

/// <summary>
/// The game's texts by id (RENNETRAStringConst), in the chosen language, from the string table
/// Resources/RENNETRA/Config/RENNETRAConfigString.
/// </summary>
public class RENNETRALocalization : ManualSingletonMono<RENNETRALocalization>
{
	public enum Language
	{
		English,
		Vietnamese,
		Chinese
	}

	private RENNETRAConfigString table;
	private Language language = Language.Vietnamese;

	public void SetLocale(Language locale)
	{
		language = locale;
	}

	/// <summary>
	/// A text id missing from the table shows as its number.
	/// </summary>
	public string GetString(int id)
	{
		if (table == null)
		{
			SingletonMono<RENNETRAConfigManager>.instance.LoadDataConfig(ref table, "RENNETRA/Config/RENNETRAConfigString");
		}
		RENNETRAConfigStringItem item = table.GetStringItem(id);
		if (item == null)
		{
			Debug.LogWarning("[Localization] No text " + id);
			return id.ToString();
		}
		switch (language)
		{
			case Language.English:
				return item.en;
			case Language.Chinese:
				return item.chn;
			default:
				return item.vn;
		}
	}

	public string GetFormattedString(int id, params object[] args)
	{
		return string.Format(GetString(id), args);
	}
}
