/*
 * Runs the ranking dialog. OnInit builds ten rows from a template, stacked downward by
 * itemSpacing. Showing the dialog, or clicking a tab, highlights that tab, shows a waiting
 * indicator and requests that ranking type from the server with the access token. The JSON array
 * in the answer becomes item data ranked from 1 in response order, and RefreshList fills the first
 * rows and hides the rest. A failed request shows the list with every row hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNETRA.Utilities;
using SimpleJSON;
using System;

/// <summary>
/// One leaderboard row, built from a JSON object's score, name, display_name and avatar fields plus
/// the tab type and its 1-based rank.
/// </summary>
public class BCDXUIRankingItemData
{
	public int rankingType;
	public int ranking;
	public int score;
	public string name;
	public string displayName;
	public string avatar;

	public BCDXUIRankingItemData (int rankingType, int ranking, JSONNode data)
	{
		this.rankingType = rankingType;
		this.ranking = ranking;
		this.score = data ["score"].AsInt;
		this.name = data ["name"];
		this.displayName = data ["display_name"];
		this.avatar = data ["avatar"];
	}
}

public class BCDXUIRankingParams
{
	public BCDXUIRankingParams ()
	{
	}
}

public class BCDXUIRanking : BCDXUIBaseDialogHandler
{
	private const int NUM_ITEMS = 10;

	public UILabel title;
	public List<BCDXUIRankingTab> tabs;
	public GameObject waiting;
	public GameObject list;
	private BCDXUIRankingItem[] items;
	public GameObject itemTemplate;
	public float itemSpacing;
	
	public override void OnInit ()
	{
		items = new BCDXUIRankingItem[NUM_ITEMS];
		for (int i = 0; i < NUM_ITEMS; i++) {
			GameObject row = Instantiate (itemTemplate);
			// SetParent keeps the world position by default; the loop below sets each row's local
			// position afterwards.
			row.transform.SetParent (list.transform);
			items [i] = row.GetComponent <BCDXUIRankingItem> ();
		}
		float y = 0;
		for (int i = 0; i < items.Length; i++) {
			items [i].transform.localPosition = new Vector3 (0, y, 0);
			// With itemSpacing 60 the rows sit at y 0, -60, and so on down to -540.
			y -= itemSpacing;
		}
	}

	public override void OnBeginShow (object parameter)
	{
		BCDXUIRankingParams param = parameter as BCDXUIRankingParams;

		// Every show opens on the Megaprize tab.
		OnClickTab ((int)BCDXUIRankingTabType.Megaprize);
	}

	public override void OnBeginHide (object parameter)
	{
		base.OnBeginHide (parameter);
	}

	private void OnClick ()
	{
		GameObject button = UICamera.selectedObject;
		// Dispatches on the clicked object's name; other names do nothing.
		switch (button.name) {
			case "BtnClose":
				OnBtnClose ();
			break;
			case "Tab0":
			case "Tab1":
				// The tab's dataIndex is also the ranking type sent to the server.
				OnClickTab (button.GetComponent<BCDXUIRankingTab> ().dataIndex);
			break;
		}
	}
	
	private void OnClickTab (int tabIndex)
	{
		title.text = GetTitle (tabIndex);

		for (int i = 0; i < tabs.Count; i++) {
			if (tabs [i].dataIndex != tabIndex) {
				tabs [i].SetState (false);
			} else {
				tabs [i].SetState (true);
			}
		}
		
		EnableWaiting (true);
		list.SetActive (false);
		FetchRankingData (tabIndex);
	}
	
	private string GetTitle (int tabIndex)
	{
		switch ((BCDXUIRankingTabType)tabIndex) {
			case BCDXUIRankingTabType.Megaprize:
				return RENNETRALocalization.instance.GetString (RENNETRAStringConst.RANKING_TITLE_MEGAPRIZE);
			case BCDXUIRankingTabType.CashOut:
				return RENNETRALocalization.instance.GetString (RENNETRAStringConst.RANKING_TITLE_CASHOUT);
		}
		// Indices outside the two tab types get an empty title.
		return string.Empty;
	}
	
	private void FetchRankingData (int rankingType)
	{
		// With no token no request is made: the waiting indicator hides and the list stays
		// inactive.
		if (String.IsNullOrEmpty (RENNETRAUserAuthenticator.instance.AccessToken)) {
			EnableWaiting (false);
			return;
		}

		Dictionary <string, object> param = new Dictionary <string, object> ();
		param ["access_token"] = RENNETRAUserAuthenticator.instance.AccessToken;
		// The type and the token go in the query string.
		BCDXHTTPClient.instance.GetText (BCDXHTTPClient.GetAPIURL ("/api/ranking/vnd/?type=" + rankingType + "&access_token=" + Uri.EscapeDataString ((string) param ["access_token"])), (code, result) => {
			// The waiting indicator hides on any response, before success or failure is handled.
			EnableWaiting (false);
			if (code != BCDXHTTPErrorCodes.SUCCESS) {
				OnGetRankingDataFailed (BCDXAPIServerErrorCodes.HTTP_ERROR);
				return;
			}
			OnGetRankingDataSuccess (rankingType, result);
		});
	}
	
	private void OnGetRankingDataSuccess (int rankingType, string result)
	{
		JSONNode json = null;
		List<BCDXUIRankingItemData> dataList = null;
		try {
			json = JSON.Parse (result);
			JSONArray jsonArray = json.AsArray;
			dataList = new List<BCDXUIRankingItemData>();
			// Pre-increment makes the first entry rank 1.
			int nextRanking = 0;
			foreach (JSONNode data in jsonArray) {
				dataList.Add (new BCDXUIRankingItemData(rankingType, ++nextRanking, data));
			}
		} catch (Exception) {
			OnGetRankingDataFailed (BCDXAPIServerErrorCodes.HTTP_ERROR);
			return;
		}
		if (json == null) {
			OnGetRankingDataFailed (BCDXAPIServerErrorCodes.HTTP_ERROR);
		}
		RefreshList (dataList);
	}

	private void OnGetRankingDataFailed (BCDXAPIServerErrorCodes errorCode)
	{
		// The list shows again with no rows, not the previous tab's.
		RefreshList (null);
		return;
	}

	private void RefreshList (List<BCDXUIRankingItemData> dataList)
	{
		list.SetActive (true);

		int i = 0;
		if (dataList != null) {
			// Only the first ten entries are shown; further data is dropped.
			for (; i < dataList.Count && i < items.Length; i++) {
				items [i].SetData (dataList [i]);
			}
		}

		// Rows past the data, or every row when dataList is null, are cleared and hidden.
		for (; i < items.Length; i++) {
			items [i].SetData (null);
		}
	}

	private void EnableWaiting (bool enable)
	{
		waiting.SetActive (enable);
	}

	private void OnBtnClose ()
	{
		RENNETRAGuiManager.HidePanel (RENNETRAGuiManager.instance.guiRanking);
	}
}
