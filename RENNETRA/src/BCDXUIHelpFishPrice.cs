/*
 * On Awake, writes the configured price of the fish with fishId, prefixed with "+", into the
 * UILabel on this object.
 */
using UnityEngine;

public class BCDXUIHelpFishPrice : MonoBehaviour 
{
	public int fishId;

	#region UNITYENGINE

	void Awake()
	{
		UILabel label = gameObject.GetComponent<UILabel>();
		label.text = "+" + RENNETRAConfigManager.configFish.GetFishByID( fishId ).price;
	}

	#endregion

}
