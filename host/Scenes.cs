using UnityEngine;
using UnityEngine.SceneManagement;

namespace RENNETRA.Host
{
	/// <summary>
	/// Unity's part for the scenes: the root objects each scene starts with, and the scene buttons
	/// that call a handler by name.
	/// </summary>
	public static class Scenes
	{
		public static void Register()
		{
			SceneManager.RegisterScene(RENNETRAScene.Splash, () =>
			{
				new GameObject("RENNETRALocalization").AddComponent<RENNETRALocalization>();
				new GameObject("GuiManager").AddComponent<RENNETRAGuiManager>();
				new GameObject("RENNETRALoadingDialog").AddComponent<RENNETRALoadingDialog>();
			});
			SceneManager.RegisterScene(RENNETRAScene.Intro, () => { });
			SceneManager.RegisterScene(RENNETRAScene.Login, () =>
			{
				new GameObject("GuiManager").AddComponent<RENNETRAGuiManager>();
				RENNETRALoginPanel login = new GameObject("RENNETRALoginPanel").AddComponent<RENNETRALoginPanel>();
				Button(login.FindChild("@BtnLoginFacebook"), login.OnLoginFacebook);
				Button(login.FindChild("@BtnPlayNow"), login.OnPlayNow);
				Button(login.FindChild("@BtnFanpage"), login.OpenFanpage);
				Button(login.FindChild("@BtnWeb"), login.OpenWebsite);
			});
			SceneManager.RegisterScene(RENNETRAScene.MainMenu, () =>
			{
				new GameObject("GuiManager").AddComponent<RENNETRAGuiManager>();
				new GameObject("RENNETRAMainMenuPanel").AddComponent<RENNETRAMainMenuPanel>();
			});
		}

		/// <summary>
		/// A scene button: a click on it calls the handler, as an NGUI button's On Click list does.
		/// </summary>
		public static void Button(GameObject button, EventDelegate.Callback handler)
		{
			EventDelegate.Add(button.GetComponent<UIButton>().onClick, handler);
		}
	}
}
