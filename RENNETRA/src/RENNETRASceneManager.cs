/*
 * Holds scene-name constants and a singleton that stops music before each scene change, loading
 * either directly or through the loading dialog. BackToMM goes to the main menu through the
 * loading dialog, first calling SwitchAspect(true) when leaving FreeMode or VSMode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

/// <summary>
/// The values are scene names that SceneManager.LoadScene looks up by name, so each must match a
/// scene exactly.
/// </summary>
public class RENNETRAScene
{
    public const string Splash = "RENNETRASplash";
    public const string Intro = "RENNETRAIntro";
    public const string Login = "RENNETRALogin";
    public const string MainMenu = "RENNETRAMainMenu";
    public const string FreeMode = "RENNETRAFreeMode";
    public const string VSMode = "BCDXVSMode";
}

public class RENNETRASceneManager : SingletonMono<RENNETRASceneManager>
{
    public void LoadScene(string scene)
    {
        SingletonMono<RENNETRAAudioManager>.instance.StopMusic();
        SceneManager.LoadScene(scene);
    }

    public void LoadSceneWithLoading(string scene)
    {
        SingletonMono<RENNETRAAudioManager>.instance.StopMusic();
        RENNETRALoadingDialog.LoadToScene(scene);
    }

    public string GetCurrentScene()
    {
        return SceneManager.GetActiveScene().name;
    }

    public void BackToMM()
    {
        string curScene = GetCurrentScene();
        if (curScene == RENNETRAScene.FreeMode || curScene == RENNETRAScene.VSMode)
        {
            SingletonMono<RENNETRAScreenManager>.instance.SwitchAspect(true);
        }
        // Goes through the singleton instance rather than this, which are the same object only
        // when this component is that instance.
        SingletonMono<RENNETRASceneManager>.instance.LoadSceneWithLoading(RENNETRAScene.MainMenu);
    }
}
