using UnityEngine;

/// <summary>
/// A player's picture and name. The game server gives no picture, so the picture is the default
/// avatar chosen by the name's hash, as in the ranking and referral lists.
/// </summary>
public class BCDXUIAvatar : MonoBehaviour
{
	public UISprite defaultAvatar;
	public UILabel nameLabel;

	/// <summary>
	/// Shows the avatar (also when the caller had hidden it); owner and the flag are for a picture
	/// load, which has no source here.
	/// </summary>
	public void SetAvatar(MonoBehaviour owner, RENNETRAUser user, bool loadPicture)
	{
		string name = user.DisplayName ?? string.Empty;
		nameLabel.text = name;
		defaultAvatar.spriteName = RENNETRADefines.PLAYER_DEFAULT_AVATARS[Mathf.Abs(name.GetHashCode()) % RENNETRADefines.PLAYER_DEFAULT_AVATARS.Length];
		gameObject.SetActive(true);
	}
}
