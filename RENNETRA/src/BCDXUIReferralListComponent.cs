using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

/// <summary>
/// List tab: the rewards my referred players brought me, one row per server row. Rows are clones of
/// the hidden "@@ItemTemplate" child, reused on the next visit.
/// </summary>
public class BCDXUIReferralList : ComplexMonobehaviour
{
	private GameObject template;
	private readonly List<BCDXUIReferralItem> items = new List<BCDXUIReferralItem>();

	public override void Init()
	{
		template = FindChild<BCDXUIReferralItem>("@@ItemTemplate").gameObject;
		template.SetActive(false);
	}

	public void Setup(BCDXUIReferrer controller)
	{
		// The server hands the waiting rewards to me as it answers, so the HUD badge drops on close.
		Fill(this, controller, "/api/referral-list/", template, items, (item, row) => item.Setup(new BCDXUIReferralItemData(row)));
	}

	/// <summary>
	/// Shows the tab and fills it with the server's rows at path: row i goes to items[i] (cloned
	/// from template when missing, named "Row" + i), leftover rows are hidden; an error is shown as
	/// its text.
	/// </summary>
	public static void Fill<T>(MonoBehaviour tab, BCDXUIReferrer controller, string path, GameObject template, List<T> items, System.Action<T, JSONNode> setup) where T : Component
	{
		tab.gameObject.SetActive(true);
		controller.EnableWaiting(true);
		SingletonMono<BCDXHTTPClient>.instance.SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod.POST, path, null, (code, data) =>
		{
			controller.EnableWaiting(false);
			if (code != BCDXAPIServerErrorCodes.Succeeded)
			{
				BCDXGUIMessageDialog.Show((result) => true, BCDXAPIServerHelpers.ToLocalizedString(code), string.Empty, RENNETRAMessageBoxButtons.OK);
				return;
			}
			JSONArray rows = data.AsArray;
			for (int i = 0; i < rows.Count; i++)
			{
				if (i == items.Count)
				{
					GameObject row = Instantiate(template);
					row.name = "Row" + i;
					row.transform.SetParent(template.transform.parent, false);
					items.Add(row.GetComponent<T>());
				}
				setup(items[i], rows[i]);
			}
			for (int i = rows.Count; i < items.Count; i++)
			{
				items[i].gameObject.SetActive(false);
			}
		});
	}
}
