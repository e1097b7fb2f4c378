/*
 * Registers one build action per scene name with SceneManager; each action makes the scene's root
 * objects by adding components to new GameObjects, wires NGUI buttons to handler methods through
 * Button, and fills fields that a loaded scene would otherwise set. Splash starts the loading
 * dialog beside localization and the GUI manager, Login and MainMenu wire their panels, and the
 * two game scenes share GameScene with their own controller, seat and panel types and seat counts.
 * Intro builds nothing.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using RENNETRA.UI;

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
				// While no LoadToScene call has set a scene to load, this dialog's Start picks the
				// splash boot sequence.
				new GameObject("RENNETRALoadingDialog").AddComponent<RENNETRALoadingDialog>();
			});
			SceneManager.RegisterScene(RENNETRAScene.Intro, () => { });
			SceneManager.RegisterScene(RENNETRAScene.Login, () =>
			{
				new GameObject("GuiManager").AddComponent<RENNETRAGuiManager>();
				RENNETRALoginPanel login = new GameObject("RENNETRALoginPanel").AddComponent<RENNETRALoginPanel>();
				// Each handler is added to the onClick list of the UIButton that the login panel's
				// FindChild returns for that name.
				Button(login.FindChild("@BtnLoginFacebook"), login.OnLoginFacebook);
				Button(login.FindChild("@BtnPlayNow"), login.OnPlayNow);
				Button(login.FindChild("@BtnFanpage"), login.OpenFanpage);
				Button(login.FindChild("@BtnWeb"), login.OpenWebsite);
			});
			SceneManager.RegisterScene(RENNETRAScene.MainMenu, () =>
			{
				RENNETRAGuiManager gui = new GameObject("GuiManager").AddComponent<RENNETRAGuiManager>();
				for (int i = 0; i < 2; i++)
				{
					// Tab i gets dataIndex i + 1, so Tab0 shows data 1 and Tab1 data 2.
					BCDXUIRankingTab tab = gui.guiRanking.FindChild("Tab" + i).GetComponent<BCDXUIRankingTab>();
					tab.dataIndex = i + 1;
					gui.guiRanking.tabs.Add(tab);
				}
				foreach (RENNETRAConfigFishRecord fish in RENNETRAConfigManager.configFish.Records)
				{
					// One price label per fish record under the help dialog, named after the id:
					// record 3 gives @FishPrice3.
					GameObject price = new GameObject("@FishPrice" + fish.id);
					// The object stays inactive while its components are added, so
					// BCDXUIHelpFishPrice wakes only on activation, after fishId is set.
					price.SetActive(false);
					price.AddComponent<UILabel>();
					price.AddComponent<BCDXUIHelpFishPrice>().fishId = fish.id;
					price.transform.SetParent(gui.guiHelp.transform);
					price.SetActive(true);
				}
				// The cash-out and transfer buttons stand inside the blocks that the menu gates.
				GameObject menuObject = new GameObject("RENNETRAMainMenuPanel");
				menuObject.transform.Find("@CaExc/@BtnCaOut");
				menuObject.transform.Find("@TransDmd/@BtnTransferDiamond");
				RENNETRAMainMenuPanel menu = menuObject.AddComponent<RENNETRAMainMenuPanel>();
				menu.FindChild("@DiamondContent").AddComponent<BCDXUIBuyDiamond>();
				// The gold block's component is kept because its add-gold button is wired below.
				BCDXUIBuyGold gold = menu.FindChild("@GoldContent").AddComponent<BCDXUIBuyGold>();
				menu.FindChild("@ProfilesContent").AddComponent<BCDXUIUserProfiles>();
				// The HUD is wired against the GUI manager's referrer dialog.
				Referrer(menu.FindChild("@ReferrerContent").AddComponent<BCDXUIReferrerHUD>(), SingletonMono<RENNETRAGuiManager>.instance.guiReferrer);
				menu.FindChild("@JackpotContent").AddComponent<BCDXUIJackpot>();
				menu.FindChild("@NetworkStatus").AddComponent<BCDXUINetworkStatus>();
				BCDXUIBetInviterNotification invitation = menu.FindChild("@BetInvitation").AddComponent<BCDXUIBetInviterNotification>();
				// Menu buttons are found by name under the menu, each calling the menu handler of
				// that action.
				Button(menu.FindChild("@BtnFreeMode"), menu.OnBtnFreeModeClick);
				Button(menu.FindChild("@BtnVSMode"), menu.OnBtnVSModeClick);
				Button(menu.FindChild("@BtnTrialMode"), menu.OnBtnTrialModeClick);
				Button(menu.FindChild("@BtnNewVersion"), menu.OnBtnNewVersionClick);
				Button(menu.FindChild("@BtnSingleMode"), menu.OnBtnSingleModeClick);
				Button(menu.FindChild("@BtnRanking"), menu.OnBtnRankingClick);
				Button(menu.FindChild("@BtnCaOut"), menu.OnBtnCaOutClick);
				Button(menu.FindChild("@BtnTransferDiamond"), menu.OnBtnTransferDiamondClick);
				Button(menu.FindChild("@BtnAddGold"), gold.OnBtnAddGoldClick);
				// The invitation notification's own object is its confirm button.
				Button(invitation.gameObject, invitation.OnConfirmClick);
				Button(gui.guiShop.FindChild("@BtnWebsite"), gui.guiShop.OpenWebsite);
				Button(gui.guiShop.FindChild("@BtnPhone"), gui.guiShop.OpenPhoneCall);
				Button(gui.guiShop.FindChild("@BtnFanpage"), gui.guiShop.OpenFanpage);
				// The shop forms' buttons, made up front so that a click by name finds the shown form's one.
				foreach (string button in new[] { "@CaPmt/OK", "@CaPmt/Back", "@CaPmt/Mb", "@CaPmt/Vn", "@CaPmt/Vt", "@CaExc/OK", "@CaExc/Back", "@CaExc/Mb", "@CaExc/Vn", "@CaExc/Vt", "@MmExc/BtnOK", "@MmExc/BtnBack", "@CToDm/OK" })
				{
					gui.guiShop.transform.Find(button);
				}
			});
			// Free mode has four seats and four panel buttons (DecBtn, IncBtn, BetDecBtn,
			// BetIncBtn); trial play uses this scene too, since PlayTrialMode loads FreeMode.
			SceneManager.RegisterScene(RENNETRAScene.FreeMode, () => GameScene<RENNETRAGameController, RENNETRAFreeModePlayerController, RENNETRAFreeModePlayerPanel>(4,
				"rootContainer/@MyButtons/DecBtn", "rootContainer/@MyButtons/IncBtn", "rootContainer/@MyButtons/BetDecBtn", "rootContainer/@MyButtons/BetIncBtn"));
			// VS mode has two seats and no extra panel buttons.
			SceneManager.RegisterScene(RENNETRAScene.VSMode, () => GameScene<BCDXVSModeController, BCDXVSModePlayerController, BCDXVSModePlayerPanel>(2));
		}

		/// <summary>
		/// The referrer button ("BtnReferrer", its badge) and the referrer dialog's tabs and buttons.
		/// </summary>
		private static void Referrer(BCDXUIReferrerHUD hud, BCDXUIReferrer referrer)
		{
			hud.content.transform.Find("BtnReferrer");
			// With false, rewardAmount keeps its local position and sits on the notify container.
			hud.rewardAmount.transform.SetParent(hud.notifyContainer.transform, false);
			// Four referrer tabs with data indexes 0 to 3, while the ranking tabs start at 1.
			for (int i = 0; i < 4; i++)
			{
				BCDXUIReferrerTab tab = referrer.FindChild("Tab" + i).AddComponent<BCDXUIReferrerTab>();
				tab.dataIndex = i;
				referrer.tabs.Add(tab);
			}
			BCDXUIReferrerInfo info = referrer.info;
			// Renamed so that the name lookups of the click command reach it as BtnChangeCode.
			info.btnChangeCode.name = "BtnChangeCode";
			info.codeInput.transform.SetParent(info.codeInputContainer.transform, false);
			info.myCode.transform.SetParent(info.myCodeContainer.transform, false);
			foreach (Component c in new Component[] { info.referrerName, info.referrerCode, info.avatar, info.defaultAvatar })
			{
				c.transform.SetParent(info.referrerContainer.transform, false);
			}
			info.codeInputContainer.transform.Find("OK");
			// transform.Find with a plain name only searches direct children, so BtnInviteFriends
			// must sit right under mainContent.
			Button(info.mainContent.transform.Find("BtnInviteFriends").gameObject, info.OnInviteFriendsClick);
			InvitableFriendsList friends = info.invitableFriends;
			// The paging buttons are wired on a UIEventTrigger's onClick instead of through
			// Button.
			EventDelegate.Add(friends.FindChild<UIEventTrigger>("@BtnNext").onClick, friends.NextPageBtnClick);
			EventDelegate.Add(friends.FindChild<UIEventTrigger>("@BtnPrev").onClick, friends.PrevPageBtnClick);
			Button(friends.FindChild("@BtnInvite"), friends.OnInviteFriendsClick);
		}

		/// <summary>
		/// A game scene: the camera looking down on the sea (x/z plane), the managers, the jackpot
		/// banner and marquee, and the controller with its back button, seats (the far ones turned
		/// round) and panels with their buttons.
		/// </summary>
		private static void GameScene<TGame, TSeat, TPanel>(int seats, params string[] panelButtons) where TGame : RENNETRAGameController where TSeat : RENNETRAPlayerController where TPanel : RENNETRAPlayerPanel
		{
			new GameObject("GuiManager").AddComponent<RENNETRAGuiManager>();
			GameObject camera = new GameObject("Main Camera");
			// The tag lets Camera.main return this camera, which RENNETRAGameController.Update
			// uses.
			camera.tag = "MainCamera";
			// The camera is 14 units above the origin and pitched 90 degrees to look straight
			// down; Update projects a touch at depth 14, the camera's height, which lands it on
			// the y = 0 sea plane.
			camera.transform.position = new Vector3(0, 14, 0);
			camera.transform.eulerAngles = new Vector3(90, 0, 0);
			camera.AddComponent<Camera>();
			new GameObject("ScreenManager").AddComponent<RENNETRAScreenManager>();
			new GameObject("GunManager").AddComponent<RENNETRAGunManager>();
			new GameObject("FishManager").AddComponent<RENNETRAFishManager>();
			new GameObject("CollectibleManager").AddComponent<RENNETRACollectibleManager>();
			new GameObject("Background").AddComponent<RENNETRABackground>();
			new GameObject("@Megaprize").AddComponent<BCDXUIMegaprize>();
			new GameObject("@TextRun").AddComponent<BCDXUITextRun>();
			// Start, where InitGameplay reads playerControllers, runs later than AddComponent, so
			// the fields set at the end are in place by then.
			TGame game = new GameObject("GameController").AddComponent<TGame>();
			// true makes the back button ask for confirmation first.
			Button(game.transform.Find("@BtnBack").gameObject, () => game.ReturnToMainMenu(true));
			var controllers = new List<RENNETRAPlayerController>();
			var panels = new List<RENNETRAPlayerPanel>();
			for (int i = 0; i < seats; i++)
			{
				GameObject seat = new GameObject("Seat" + i);
				// Far seats are seat 1 of two, or seats 2 and 3 of four, matching
				// CheckFlippingScreen's reading of positions above 1 as across the table.
				bool far = seats == 2 ? i == 1 : i > 1;
				// i % 3 == 0 puts seats 0 and 3 at x = -4 and seats 1 and 2 at x = 4; with four
				// seats they stand at (-4, -7.5), (4, -7.5), (4, 7.5) and (-4, 7.5), and in VS
				// seat 1 is at (4, 7.5), turned 180 degrees.
				seat.transform.position = new Vector3(i % 3 == 0 ? -4 : 4, 0, far ? 7.5f : -7.5f);
				seat.transform.eulerAngles = new Vector3(0, far ? 180 : 0, 0);
				seat.AddComponent<BoxCollider>();
				controllers.Add(seat.AddComponent<TSeat>());
				// Panel i is added right after seat i, so both lists share one index per seat.
				panels.Add(new GameObject("@Panel" + i).AddComponent<TPanel>());
				foreach (string button in panelButtons)
				{
					panels[i].transform.Find(button);
				}
			}
			// Scene-assigned (serialized) fields, as Unity sets them when it loads the scene.
			typeof(RENNETRAGameController).GetField("playerControllers", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, controllers);
			// InitGameplay pairs playerControllers[i] with playerPanels[i], so both lists need one
			// entry per seat in seat order.
			typeof(RENNETRAGameController).GetField("playerPanels", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, panels);
		}

		/// <summary>
		/// A scene button: a click on it calls the handler, as an NGUI button's On Click list does.
		/// </summary>
		public static void Button(GameObject button, EventDelegate.Callback handler)
		{
			// The UIButton is taken from the object itself, so the button object must carry one.
			EventDelegate.Add(button.GetComponent<UIButton>().onClick, handler);
		}
	}
}
