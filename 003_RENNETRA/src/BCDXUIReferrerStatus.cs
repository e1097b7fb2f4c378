using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

/// <summary>
/// Status tab: each player I referred with the rewards from them still waiting. Rows are clones of
/// the hidden "@@ItemTemplate" child, reused on the next visit.
/// </summary>
public class BCDXUIReferrerStatus : ComplexMonobehaviour
{
	private GameObject template;
	private readonly List<BCDXUIReferrerStatusItem> items = new List<BCDXUIReferrerStatusItem>();

	public override void Init()
	{
		template = FindChild<BCDXUIReferrerStatusItem>("@@ItemTemplate").gameObject;
		template.SetActive(false);
	}

	public void Setup(BCDXUIReferrer controller)
	{
		gameObject.SetActive(true);
		controller.EnableWaiting(true);
		SingletonMono<BCDXHTTPClient>.instance.SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod.POST, "/api/referrer-status/", null, (code, data) =>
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
					GameObject row = (GameObject)Instantiate(template);
					row.name = "Row" + i;
					row.transform.SetParent(template.transform.parent, false);
					items.Add(row.GetComponent<BCDXUIReferrerStatusItem>());
				}
				items[i].Setup(new BCDXUIReferrerStatusItemData(rows[i]));
			}
			for (int i = rows.Count; i < items.Count; i++)
			{
				items[i].gameObject.SetActive(false);
			}
		});
	}
}
