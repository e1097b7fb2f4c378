/*
 * Fills one referral row with name, reward count, date and percent, dimming most parts grey once
 * the reward is received. The avatar loads by URL through LeanLoader, and a default sprite picked
 * by hash is the fallback.
 */
using UnityEngine;
using DG.Tweening;

public class BCDXUIReferralItem : MonoBehaviour {

	public UITexture avatar;
	public UISprite defaultAvatar;
	public UILabel name;
	public UILabel count;
	public UILabel date;
	public UISprite seperator;
	public UISprite icon;
    public UILabel percent;

	private BCDXUIReferralItemData data;

	public void Setup (BCDXUIReferralItemData data)
	{
		this.data = data;

		Color color = data.received ? Color.grey : Color.white;

		gameObject.SetActive (true);
		seperator.gameObject.SetActive (true);
		name.text = data.playerInfo.displayName;
		count.text = data.reward.ToString ();
		date.text = data.date;
        percent.text = data.percent.ToString() + "%";
		name.color = color;
		count.color = color;
		date.color = color;
		avatar.color = color;
		defaultAvatar.color = color;
		icon.color = color;
		defaultAvatar.enabled = false;
		avatar.enabled = false;
		if (string.IsNullOrEmpty (data.playerInfo.avatar) || data.playerInfo.avatar.Equals("null")) {
			SetDefaultAvatar ();
		} else {
			// Captured so a texture that arrives after the row has been given new data is ignored.
			BCDXUIReferralItemData lastData = data;
			LeanLoader.load (data.playerInfo.avatar, new LLOptions ().setOnLoad (tex => {
				if (this.data != lastData) {
					return;
				}
				if (tex == null) {
					SetDefaultAvatar ();
					return;
				}
				EnableAvatar ();
				avatar.mainTexture = tex;
			}).setUseFile (true).setUseCache (true).setCacheLife (604800));
		}
	}

	private void SetDefaultAvatar ()
	{
		EnableAvatar ();
		defaultAvatar.enabled = true;
		// The display name's hash picks the sprite, so within a run one player always gets the
		// same default avatar.
		defaultAvatar.spriteName = RENNETRADefines.PLAYER_DEFAULT_AVATARS [Mathf.Abs (data.playerInfo.displayName.GetHashCode ()) % RENNETRADefines.PLAYER_DEFAULT_AVATARS.Length];
	}

	private void EnableAvatar ()
	{
		avatar.enabled = true;
	}
}
