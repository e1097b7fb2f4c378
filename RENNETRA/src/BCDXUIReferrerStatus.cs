using UnityEngine;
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
		BCDXUIReferralList.Fill(this, controller, "/api/referrer-status/", template, items, (item, row) => item.Setup(new BCDXUIReferrerStatusItemData(row)));
	}
}
