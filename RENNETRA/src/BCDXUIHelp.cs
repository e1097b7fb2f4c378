/*
 * Help dialog whose click handler reads the name of the NGUI selected object; only a button named
 * "BtnClose" reacts, by hiding the help panel through the GUI manager.
 */
using UnityEngine;
using RENNETRA.Build;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class BCDXUIHelp : BCDXUIBaseDialogHandler 
{
	#region UNITYENGINE

	#endregion

	#region HANDLERS

	private void OnClick()
	{
		var selectedObject = UICamera.selectedObject;

		switch( selectedObject.name )
		{
		case "BtnClose":
			RENNETRAGuiManager.HidePanel( SingletonMono<RENNETRAGuiManager>.instance.guiHelp );
			break;
			
		}
	}

	#endregion

}
