using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loading screen. In the splash scene it runs the boot sequence; created by LoadToScene it shows
/// the loading screen and then loads the scene asked for. Each frame it polls the current step and
/// goes on to the next once the step reports it is done.
/// </summary>
public class RENNETRALoadingDialog : MonoBehaviour
{
	public const int STEP_INIT = 0;
	public const int STEP_LOAD_MUSIC = 1;
	public const int STEP_LOAD_FONT = 2;
	public const int STEP_LOAD_BOOTSTRAP = 3;
	public const int STEP_LOAD_APPCONFIG = 4;
	public const int STEP_FETCH_DATA_CONFIG = 5;
	public const int STEP_LOAD_DATA_CONFIG = 6;
	public const int STEP_FETCH_GAMEWORLDDATA = 7;
	public const int STEP_INIT_SDK = 8;
	public const int STEP_TRY_LOGIN = 9;
	public const int STEP_COMPLETE = 10;

	public UILabel title;
	public RENNETRALoadingProgress progressPanel;

	private static string sceneToLoad;
	private RENNETRALoading loading;
	private int step;
	private bool finished;

	/// <summary>
	/// Shows the loading screen, then loads the scene.
	/// </summary>
	public static void LoadToScene(string scene)
	{
		sceneToLoad = scene;
		new GameObject("RENNETRALoadingDialog").AddComponent<RENNETRALoadingDialog>();
	}

	void Start()
	{
		if (sceneToLoad == null)
		{
			loading = new RENNETRALoading_SplashToMM(this, true);
			step = STEP_INIT;
		}
		else
		{
			loading = new RENNETRALoading(this, true);
			step = STEP_COMPLETE;
		}
	}

	void Update()
	{
		if (finished || !loading.Update(step))
		{
			return;
		}
		if (step < STEP_COMPLETE)
		{
			step++;
			return;
		}
		finished = true;
		if (sceneToLoad != null)
		{
			string scene = sceneToLoad;
			sceneToLoad = null;
			SceneManager.LoadScene(scene);
		}
	}
}
