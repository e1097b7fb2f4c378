/*
 * Fills one ranking row from its data. A null row hides the object; otherwise the row sets name,
 * rank, score and background, and loads the avatar by URL through LeanLoader with file caching,
 * falling back to a default avatar. Ranks 1 to 3 get a medal sprite and a gold color prefix on the
 * name and score.
 */
using UnityEngine;
using RENNETRA.Utilities;

public class BCDXUIRankingItem : MonoBehaviour
{
	public UISprite rankingIcon;
	public UILabel ranking;
	public UITexture avatar;
	public UISprite defaultAvatar;
	public UILabel name;
	public UILabel score;
	public UILabel scoreText;
	public UISprite scoreIcon;
	public UISprite background;

	private BCDXUIRankingItemData data;

	public void SetData (BCDXUIRankingItemData data)
	{
		this.data = data;

		if (data == null) {
			gameObject.SetActive (false);
			return;
		}

		gameObject.SetActive (true);

		name.text = data.displayName;
		defaultAvatar.enabled = false;
		avatar.enabled = false;
		// An empty or literal "null" avatar marks an anonymous player, so the name is replaced as
		// well.
		if (string.IsNullOrEmpty (data.avatar) || data.avatar.Equals("null")) {
			name.text = RENNETRALocalization.instance.GetString (RENNETRAStringConst.ANNONYMOUS_LABEL);
			SetDefaultAvatar ();
		} else {
			// Captured so the loader callback can drop a texture that arrives after the row has
			// been given other data.
			BCDXUIRankingItemData lastData = data;
			LeanLoader.load (data.avatar, new LLOptions()
			                 .setOnLoad ((tex) => {
				if (this.data != lastData) {
					return;
				}
				if (tex == null) {
					SetDefaultAvatar ();
					return;
				}
				EnableAvatar ();
				avatar.mainTexture = tex;
			})
			                 .setUseFile (true)
			                 .setUseCache (true)
			                 .setCacheLife (604800));
		}

		name.text = CorrectColor (name.text);
		ranking.text = data.ranking.ToString ();
		ranking.enabled = true;
		rankingIcon.enabled = false;
		if (data.ranking <= 3) {
			ranking.enabled = false;
			rankingIcon.enabled = true;
			rankingIcon.spriteName = "iconMedal" + data.ranking;
		}

		score.enabled = true;
		scoreText.enabled = false;
		scoreIcon.enabled = false;
		score.text = CorrectColor (RENNETRAUtils.GetFormattedMoneyText (data.score));
		// Odd ranks show the background, striping rows 1, 3, 5 and so on.
		background.enabled = (data.ranking % 2) == 1;
	}

	private string CorrectColor (string text)
	{
		string color = data.ranking <= 3 ? "[FFC828FF]" : string.Empty;
		return color + text;
	}

	private void SetDefaultAvatar ()
	{
		EnableAvatar ();
		defaultAvatar.enabled = true;
		// The name's hash picks the default sprite, so within a run the same name always gets the
		// same avatar.
		defaultAvatar.spriteName = RENNETRADefines.PLAYER_DEFAULT_AVATARS [Mathf.Abs (data.name.GetHashCode ()) % RENNETRADefines.PLAYER_DEFAULT_AVATARS.Length];
	}

	private void EnableAvatar ()
	{
		avatar.enabled = true;
	}
}
