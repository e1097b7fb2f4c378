/*
 * Runs the splash loading sequence that takes the app from launch to either the login scene or the
 * main menu. Update receives a step id. Synchronous steps finish in one call. Asynchronous steps
 * start their work only once, guarded by a started flag, then report a completion flag on each
 * later call. The steps cover system and audio setup, locale, bootstrap and config downloads,
 * game-world data, SDK initialization, a silent login attempt and the final scene load.
 */
using UnityEngine;
using RENNETRA.Services.Facebooks;

public class RENNETRALoading_SplashToMM : RENNETRALoading
{
    public float paramX;


    // Define for loading steps only
    private bool hasBootstrapLoadingStarted;
    private bool hasAppConfigDownloadingStarted;
    private bool hasDataConfigsDownloadingStarted;
    private bool hasGameWorldDataDownloadingStarted;
    private bool initingNativePlugin;
    private bool finishedInitFacebook;
    private bool hasLoginStarted;
    private bool finishedLogin;

    public RENNETRALoading_SplashToMM(RENNETRALoadingDialog _manager, bool _enableUI) : base(_manager, _enableUI)
    {
        // Matches the eleven step cases handled in Update.
        numberLoadingSteps = 11;
        // # Some reset
        hasBootstrapLoadingStarted = false;
        hasAppConfigDownloadingStarted = false;
        hasDataConfigsDownloadingStarted = false;
        hasGameWorldDataDownloadingStarted = false;
        finishedLogin = false;
    }

    // Override this func for all step will do task here
    // It return true if completed, The manager will detect step is success and go to next step of not
    public override bool Update(int step)
    {
        // Defaults to true, so synchronous steps and unmatched step ids complete in a single call.
        bool isDone = true;
        switch (step)
        {
            case RENNETRALoadingDialog.STEP_INIT:
                InitSystem();
                Debug.Log("System initialized");
                break;
            case RENNETRALoadingDialog.STEP_LOAD_MUSIC:
                LoadMusic();
                Debug.Log("Music loaded");
                break;
            case RENNETRALoadingDialog.STEP_LOAD_FONT:
                LoadFont();
                Debug.Log("Font loaded");
                break;
            case RENNETRALoadingDialog.STEP_LOAD_BOOTSTRAP:
                {
                    isDone = LoadBootstrap();
                    if (isDone)
                    {
                        Debug.Log("Bootstrap loaded");
                    }
                }
                break;
            case RENNETRALoadingDialog.STEP_LOAD_APPCONFIG:
                {
                    isDone = LoadAppConfig();
                    if (isDone)
                    {
                        Debug.Log("App config loaded");
                    }
                }
                break;
            case RENNETRALoadingDialog.STEP_FETCH_DATA_CONFIG:
                {
                    isDone = FetchDataConfigs();
                    if (isDone)
                    {
                        Debug.Log("Data config downloaded");
                    }
                }
                break;
            case RENNETRALoadingDialog.STEP_LOAD_DATA_CONFIG:
                {
                    LoadDataConfigs();
                    Debug.Log("Data config loaded");
                }
                break;
            case RENNETRALoadingDialog.STEP_FETCH_GAMEWORLDDATA:
                {
                    isDone = LoadGameWorldData();
                    if (isDone)
                    {
                        Debug.Log("Gameworld loaded");
                    }
                }
                break;
            case RENNETRALoadingDialog.STEP_INIT_SDK:
                {
                    isDone = InitNativePlugins();
                    if (isDone)
                    {
                        Debug.Log("Native plugin initialized");
                    }
                }
                break;
            case RENNETRALoadingDialog.STEP_TRY_LOGIN:
                {
                    isDone = TryLogin();
                    if (isDone)
                    {
                        Debug.Log("Login tried");
                    }
                }
                break;
            case RENNETRALoadingDialog.STEP_COMPLETE:
                LoadLevel();
                Debug.Log("Level loaded");
                break;
        }
        // Runs for every step after that step's own work, whether or not the step is done.
        base.Update(step);
        return isDone;
    }

    private void InitSystem()
    {
        SingletonMono<RENNETRASystem>.instance.Init();
        SingletonMono<RENNETRAUserAuthenticator>.instance.Init();
    }

    /// <summary>
    /// Push registration and FB.Init are started once; the step waits only for Facebook's init
    /// callback, not for push registration.
    /// </summary>
    private bool InitNativePlugins()
    {
        if (!initingNativePlugin)
        {
            this.initingNativePlugin = true;
            SingletonMono<RENNETRA.Services.PushNotificationRegistration>.instance.Register();
            FacebookServices.Init(() =>
            {
                Debug.Log("Facebook initialized, logged in = " + FacebookServices.IsLoggedIn);
                this.finishedInitFacebook = true;
            });
        }
        return this.finishedInitFacebook;
    }

    private void LoadMusic()
    {
        SingletonMono<RENNETRAAudioManager>.instance.LoadMusic();
        SingletonMono<RENNETRAAudioManager>.instance.LoadSound();
    }

    private void LoadFont()
    {
        // The locale is fixed to Vietnamese whatever the device language.
        ManualSingletonMono<RENNETRALocalization>.instance.SetLocale(RENNETRALocalization.Language.Vietnamese);
    }

    private bool LoadBootstrap()
    {
        if (!this.hasBootstrapLoadingStarted)
        {
            this.hasBootstrapLoadingStarted = true;
            SingletonMono<RENNETRASystem>.instance.GetBootstrap();
        }
        return SingletonMono<RENNETRASystem>.instance.hasAppBootstrapLoaded;
    }

    private bool LoadAppConfig()
    {
        if (!this.hasAppConfigDownloadingStarted)
        {
            // The config manager is initialized before the app config request starts.
            SingletonMono<RENNETRAConfigManager>.instance.Init();
            this.hasAppConfigDownloadingStarted = true;
            SingletonMono<RENNETRAConfigManager>.instance.GetAppConfig();
        }
        return SingletonMono<RENNETRAConfigManager>.instance.hasAppConfigDownloadingFinished;
    }

    private bool FetchDataConfigs()
    {
        if (!this.hasDataConfigsDownloadingStarted)
        {
            this.hasDataConfigsDownloadingStarted = true;
            SingletonMono<RENNETRAConfigManager>.instance.FetchDataConfigs();
        }
        return SingletonMono<RENNETRAConfigManager>.instance.hasDataConfigsDownloadingFinished;
    }

    private void LoadDataConfigs()
    {
        SingletonMono<RENNETRAConfigManager>.instance.LoadDataConfigs();
    }

    private bool LoadGameWorldData()
    {
        if (!this.hasGameWorldDataDownloadingStarted)
        {
            this.hasGameWorldDataDownloadingStarted = true;
            // When this returns false, the download-status panel is shown, and each later poll
            // passes gameWorldDataDownloadingProgress to it.
            if (!SingletonMono<RENNETRAConfigManager>.instance.GetGameWorldData())
            {
                this.manager.progressPanel.EnableDownloadStatus();
            }
        }
        else
        {
            this.manager.progressPanel.UpdateDownloadProgress(SingletonMono<RENNETRAConfigManager>.instance.gameWorldDataDownloadingProgress);
        }
        return SingletonMono<RENNETRAConfigManager>.instance.hasGameWorldDataDownloadingFinished;
    }

    private bool TryLogin()
    {
        // If silent authentication is not possible, the step completes at once, and LoadLevel
        // later chooses the scene from IsGameClientAuthenticated.
        if (!SingletonMono<RENNETRAUserAuthenticator>.instance.CanSilentlyAuthenticate())
            return true;
        if (!this.hasLoginStarted)
        {
            this.hasLoginStarted = true;
            if (SingletonMono<RENNETRAUserAuthenticator>.instance.HasPreviousLoggedInProfile())
            {
                manager.title.text = ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.LOADING_LOGGING_IN);
                // finishedLogin is set on success and on failure alike, so a failed silent login
                // only logs and does not stall loading.
                SingletonMono<RENNETRAUserAuthenticator>.instance.Authenticate(delegate(System.Exception ex)
                    {
                        this.finishedLogin = true;
                        if (ex != null)
                        {
                            Debug.LogError("[Loading] Try authenticate failed!!");
                        }
                    });
            }
            else
            {
                this.finishedLogin = true;
            }
            
        }
        return this.finishedLogin;
    }


    /// <summary>
    /// Calls SceneManager directly rather than RENNETRASceneManager.LoadScene, so music is not
    /// stopped here.
    /// </summary>
    private void LoadLevel()
    {
        if (!SingletonMono<RENNETRAUserAuthenticator>.instance.IsGameClientAuthenticated())
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(RENNETRAScene.Login);
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(RENNETRAScene.MainMenu);
        }
    }
}
