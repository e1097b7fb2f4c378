/*
 * Tab identifiers and the tab button that switches between on and off visuals. BCDXUIReferrer
 * casts each tab's dataIndex to the enum, and its buttons are named Tab0 to Tab3.
 */
using UnityEngine;

public enum BCDXUIReferrerTabType
{
	Info = 0,
	ReferralList = 1,
	Status = 2,
	Help = 3
};

public class BCDXUIReferrerTab : MonoBehaviour
{
	public UISprite icon;
	public GameObject tabOn;
	public GameObject tabOff;

    /// <summary>
    /// Must equal one of the BCDXUIReferrerTabType values.
    /// </summary>
    public int dataIndex;

    public void SetEnable(bool enable)
    {
        if (enable)
        {
            UIHelper.EnableWidget(gameObject);
        }
        else
        {
            UIHelper.DisableWidget(gameObject);
        }
    }

    /// <summary>
    /// Exactly one of tabOn or tabOff is enabled at a time.
    /// </summary>
    public void SetState(bool active) 
    {
        if (active)
        {
            UIHelper.EnableWidget(tabOn);
            UIHelper.DisableWidget(tabOff);
        }
        else
        {
            UIHelper.DisableWidget(tabOn);
            UIHelper.EnableWidget(tabOff);
        }
    }
}
