using UnityEngine;

/// <summary>
/// The loading screen's progress: how far loading has come, and the game-world download once it
/// starts.
/// </summary>
public class RENNETRALoadingProgress : MonoBehaviour
{
	public UILabel progressLabel;
	public UILabel downloadLabel;

	void Awake()
	{
		downloadLabel.gameObject.SetActive(false);
	}

	public void UpdateProgress(float progress)
	{
		progressLabel.text = Mathf.RoundToInt(progress * 100) + "%";
	}

	public void EnableDownloadStatus()
	{
		downloadLabel.gameObject.SetActive(true);
	}

	public void UpdateDownloadProgress(float progress)
	{
		downloadLabel.text = Mathf.RoundToInt(progress * 100) + "%";
	}
}
