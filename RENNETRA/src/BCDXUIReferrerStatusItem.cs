/*
 * One row of the referral status list. It shows a player's display name and remaining reward
 * count, and loads their avatar from its URL. Rows with no avatar URL, or with a failed download,
 * show a default sprite chosen from the name's hash.
 */
using UnityEngine;

public class BCDXUIReferrerStatusItem : MonoBehaviour
{
    public UITexture avatar;
    public UISprite defaultAvatar;
    public UILabel name;
    public UILabel count;
    private BCDXUIReferrerStatusItemData data;

    public void Setup(BCDXUIReferrerStatusItemData data)
    {
        this.data = data;

        gameObject.SetActive(true);
        name.text = data.playerInfo.displayName;
        count.text = data.remainRewards.ToString();

        // Both avatar parts stay off until either the default sprite or a downloaded texture is
        // chosen.
        defaultAvatar.enabled = false;
        avatar.enabled = false;

        if (string.IsNullOrEmpty(data.playerInfo.avatar) || data.playerInfo.avatar.Equals("null"))
        {
            SetDefaultAvatar();
            return;
        }

        // If Setup is called again before the download finishes, the stale texture is dropped.
        var lastData = data;
        LeanLoader.load(data.playerInfo.avatar, new LLOptions().setOnLoad(tex =>
        {
            if (this.data != lastData)
            {
                return;
            }
            if (tex == null)
            {
                SetDefaultAvatar();
                return;
            }
            EnableAvatar();
            avatar.mainTexture = tex;
        }).setUseFile(true).setUseCache(true).setCacheLife(604800));
        
    }

    private void SetDefaultAvatar()
    {
        EnableAvatar();

        defaultAvatar.enabled = true;
        // Same name-hash selection as the info tab, so a player gets the same default avatar in
        // both places.
        defaultAvatar.spriteName = RENNETRADefines.PLAYER_DEFAULT_AVATARS[Mathf.Abs(data.playerInfo.displayName.GetHashCode()) % RENNETRADefines.PLAYER_DEFAULT_AVATARS.Length];
    }

    private void EnableAvatar()
    {
        avatar.enabled = true;
    }
}
