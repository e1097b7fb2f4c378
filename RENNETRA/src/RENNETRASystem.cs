using System;
using ProtoBuf.Meta;
using RENNETRA.Build;
using RENNETRA.Services;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// App-wide state: the build manifest's values, what the API server's bootstrap reply says (game
/// server, links, switches, available update), the current game mode, and quitting.
/// </summary>
public class RENNETRASystem : SingletonMono<RENNETRASystem>
{
	public bool hasAppBootstrapLoaded;
	public System.Random randomGenerator = new System.Random();

	private TypeModel protobufDataSerializer;

	public string AppCode { get { return ThisAppManifest.Instance.AppCode; } }
	public bool IsProductionBuild { get { return ThisAppManifest.Instance.IsProduction; } }

	public string DefaultGameWorldDataFileName { get; private set; }
	public string GameServerHost { get; private set; }
	public string GameServerHostDomain { get; private set; }
	public int GameServerPort { get; private set; }
	public string GameServerZone { get; private set; }
	public string GameWebsite { get; private set; }
	public string FacebookFanpage { get; private set; }
	public string SupportPhoneNumber { get; private set; }
	public string SingleModeBuildLink { get; private set; }
	public string BuildUpdateVersion { get; private set; }
	public string BuildUpdateLink { get; private set; }
	public bool HasUpdateBuild { get; private set; }
	public bool HasForceUpdateBuild { get; private set; }
	public bool IsCensoring { get; private set; }
	public bool IsBot { get; private set; }
	private bool isEnableLCPM;

	public string LastDisconnectReason { get; set; }
	public RENNETRAGameMode CurrentGameMode { get; set; }

	/// <summary>
	/// The bet rates of the current game mode, as the app config set them.
	/// </summary>
	public int[] BetRates
	{
		get { return CurrentGameMode == RENNETRAGameMode.Trial ? RENNETRADefines.BET_RATES_TRIAL : RENNETRADefines.BET_RATES; }
	}

	/// <summary>
	/// The precompiled serializer of the game-world data classes.
	/// </summary>
	public TypeModel ProtobufDataSerializer
	{
		get
		{
			if (protobufDataSerializer == null)
			{
				protobufDataSerializer = new RENNETRA.ZenveRen();
			}
			return protobufDataSerializer;
		}
	}

	public void Init()
	{
		hasAppBootstrapLoaded = false;
		CurrentGameMode = RENNETRAGameMode.Free;
	}

	/// <summary>
	/// Low-cost payment methods (cards, cash-out, transfer codes) are offered only when the server
	/// allows them.
	/// </summary>
	public bool IsEnableLCPM()
	{
		return isEnableLCPM;
	}

	/// <summary>
	/// Asks the API server where the game server is and how this build is set up; a failure asks
	/// the player to retry.
	/// </summary>
	public void GetBootstrap()
	{
		SingletonMono<BCDXHTTPClient>.instance.SendRequest(HttpMethod.GET, BCDXHTTPClient.GetAPIURL("/api/bootstrap/" + AppCode + "/"), null, (code, data) =>
		{
			if (code != (int)BCDXAPIServerErrorCodes.SUCCESS)
			{
				BCDXGUIMessageDialog.ShowInLoading(GetBootstrap, ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.CANNOT_CONNECT_API_SERVER));
				return;
			}
			DefaultGameWorldDataFileName = data["gameworld"];
			JSONNode server = data["game_server"];
			GameServerHost = server["host"];
			GameServerHostDomain = server["host"];
			GameServerPort = server["port"].AsInt;
			GameServerZone = server["zone"];
			GameWebsite = data["website"];
			FacebookFanpage = data["fanpage"];
			SupportPhoneNumber = data["support_phone"];
			SingleModeBuildLink = data["single_mode_link"];
			BuildUpdateVersion = data["update"]["version"];
			BuildUpdateLink = data["update"]["link"];
			HasUpdateBuild = !string.IsNullOrEmpty(BuildUpdateVersion) && BuildUpdateVersion != ThisAppManifest.Instance.Version.VersionString;
			HasForceUpdateBuild = HasUpdateBuild && data["update"]["force"].AsBool;
			IsCensoring = data["censoring"].AsBool;
			isEnableLCPM = data["lcpm"].AsBool;
			IsBot = data["is_bot"].AsBool;
			hasAppBootstrapLoaded = true;
		});
	}

	public void PlayFreeMode()
	{
		PlayMode(RENNETRAGameMode.Free, RENNETRAScene.FreeMode);
	}

	public void PlayVSMode()
	{
		PlayMode(RENNETRAGameMode.VS, RENNETRAScene.VSMode);
	}

	/// <summary>
	/// Trial play first collects the free trial gold when the server has some for the player; when
	/// it must wait, a reminder is scheduled for the time it becomes collectable. A switched-off
	/// trial gift keeps the player in the menu.
	/// </summary>
	public void PlayTrialMode()
	{
		TrialService trial = TrialService.instance;
		trial.CanCollectDailyGold(check =>
		{
			switch (check.result)
			{
				case TrialService.DailyGoldResult.Status.Ok:
					trial.CollectDailyGold(collected => PlayMode(RENNETRAGameMode.Trial, RENNETRAScene.FreeMode));
					break;
				case TrialService.DailyGoldResult.Status.FeatureDisabled:
					BCDXGUIMessageDialog.Show(result => true, BCDXAPIServerErrorCodes.FEATURE_DISABLED.ToLocalizedString());
					break;
				default:
					if (check.result == TrialService.DailyGoldResult.Status.Wait)
					{
						trial.ScheduleDailyGoldNotifications(check.wait);
					}
					PlayMode(RENNETRAGameMode.Trial, RENNETRAScene.FreeMode);
					break;
			}
		});
	}

	private void PlayMode(RENNETRAGameMode mode, string scene)
	{
		CurrentGameMode = mode;
		SingletonMono<RENNETRASceneManager>.instance.LoadSceneWithLoading(scene);
	}

	public static void Exit()
	{
		Application.Quit();
	}
}
