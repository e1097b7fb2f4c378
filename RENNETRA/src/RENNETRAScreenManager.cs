/*
 * Singleton that drives the main, gun, gun UI and one extra camera. At start, a display with
 * aspect below 1.5 is switched to the zoomed view, which picks a shared field of view so the
 * background's width fills the screen; switching back restores the start values.
 * FlipVerticalScreen turns the views by 180 degrees over 0.25 s and runs a callback when done.
 * Each aspect change recomputes the ground-level bounds in the public fields.
 */
using UnityEngine;

public class RENNETRAScreenManager : SingletonMono<RENNETRAScreenManager>
{
	public Camera camera;
	public GameObject switchAspectObj;
	public UISprite switchAspectIcon;
	private float origFOV;
	private float origSize;
	private bool isOriginalAspect;
	private bool isOriginalRotation;

	public float boundBottom;
	public float boundLeft;
	public float boundTop;
	public float boundRight;

	public bool IsOriginalRotation
	{
		get
		{
			return this.isOriginalRotation;
		}
	}

	void Start()
	{
		origFOV = Camera.main.fieldOfView;
		origSize = 1;
		isOriginalAspect = true;
		isOriginalRotation = true;
		Debug.Log("Camera.main.aspect " + Camera.main.aspect);
		// E.g. 4:3 (1.33) starts zoomed, while 16:9 (1.78) hides the toggle and keeps the start
		// field of view.
		if (Camera.main.aspect < 1.5f)
		{
			// 4:3
			SwitchAspect();
		}
		else
		{
			switchAspectObj.SetActive(false);
			CalculateBound();
		}
	}

	public void SwitchAspect()
	{
		SwitchAspect(!isOriginalAspect);
	}

	public void SwitchAspect(bool _isOriginalAspect)
	{
		isOriginalAspect = _isOriginalAspect;
		switchAspectIcon.spriteName = isOriginalAspect ? "iconZoomOut" : "iconZoomIn";
		float fov, size;
		if (!isOriginalAspect)
		{
			// Zoom to cover 16:9
			float backgroundWidth = SingletonMono<RENNETRABackground>.instance.background.lossyScale.x;
			float distance = Camera.main.transform.position.y - SingletonMono<RENNETRABackground>.instance.background.position.y;
			float frustumHeight = 2 * distance * Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
			float requiredFrustumHeight = backgroundWidth / Camera.main.aspect;
			fov = 2 * Mathf.Atan((requiredFrustumHeight * 0.5f) / distance) * Mathf.Rad2Deg;
			// The ratio of needed to current height scales the orthographic gun UI camera, whose
			// start size is 1.
			size = requiredFrustumHeight / frustumHeight;
		}
		else
		{
			// Use the original settings to cover 4:3
			fov = origFOV;
			size = origSize;
		}
		ApplyCameraFOVAndSize(fov, size);
		CalculateBound();
	}

	private void ApplyCameraFOVAndSize(float fov, float size)
	{
		Camera.main.fieldOfView = fov;
		// Three perspective cameras share the fov; the orthographic UI camera is sized instead.
		SingletonMono<RENNETRAGunManager>.instance.gunCamera.fieldOfView = fov;
		camera.fieldOfView = fov;
		SingletonMono<RENNETRAGuiManager>.instance.gunUICamera.orthographicSize = size;
	}

	public void FlipVerticalScreen(System.Action finishedCallback)
	{
		// Toggled at once, before the rotation finishes, so IsOriginalRotation already reflects
		// the target view.
		isOriginalRotation = !isOriginalRotation;
		// A rotation still running stops without its callback, and the new one starts from the
		// current angles.
		StopAllCoroutines();
		StartCoroutine(RotateScreen(180, finishedCallback));
	}

	System.Collections.IEnumerator RotateScreen(float degreee, System.Action finishedCallback)
	{
		Debug.Log("Flip screen");
		Transform transCam1 = Camera.main.transform;
		Transform transCam2 = SingletonMono<RENNETRAGunManager>.instance.gunCamera.transform;
		Transform transCam3 = SingletonMono<RENNETRAGuiManager>.instance.gunUICamera.transform;
		// Start angles are taken once and each frame sets start plus the lerped angle, so uneven
		// frame times do not add up.
		float currentAngleCam1 = transCam1.localEulerAngles.y;
		float currentAngleCam2 = transCam2.localEulerAngles.y;
		float currentAngleCam3 = transCam3.localEulerAngles.z;
		float flipTime = 0.25f;
		float elapsedTime = 0;
		while (true)
		{
			elapsedTime += Time.deltaTime;
			if (elapsedTime < flipTime)
			{
				var angle = Mathf.Lerp(0, degreee, elapsedTime / flipTime);
				transCam1.localEulerAngles = new Vector3(transCam1.localEulerAngles.x, currentAngleCam1 + angle, transCam1.localEulerAngles.z);
				transCam2.localEulerAngles = new Vector3(transCam2.localEulerAngles.x, currentAngleCam2 + angle, transCam2.localEulerAngles.z);
				// The UI camera turns around z in the opposite sense.
				transCam3.localEulerAngles = new Vector3(transCam3.localEulerAngles.x, transCam3.localEulerAngles.y, currentAngleCam3 - angle);
				yield return null;
			}
			else
			{
				// Snaps to exactly 180° from the start before calling back.
				transCam1.localEulerAngles = new Vector3(transCam1.localEulerAngles.x, currentAngleCam1 + degreee, transCam1.localEulerAngles.z);
				transCam2.localEulerAngles = new Vector3(transCam2.localEulerAngles.x, currentAngleCam2 + degreee, transCam2.localEulerAngles.z);
				transCam3.localEulerAngles = new Vector3(transCam3.localEulerAngles.x, transCam3.localEulerAngles.y, currentAngleCam3 - degreee);
				if (finishedCallback != null)
				{
					finishedCallback();
				}
				yield break;
			}
		}
	}

	private void CalculateBound()
	{
		// Projects the bottom-left viewport corner at a depth equal to the camera height to get
		// the ground-level corner. If it lands at positive z, both signs flip so bottom and left
		// stay negative. Top and right mirror them about the origin.
		var v = Camera.main.ViewportToWorldPoint( new Vector3( 0, 0, Camera.main.transform.position.y ) );
		boundBottom = v.z;
		boundLeft = v.x;
		if (v.z > 0)
		{
			boundBottom = -boundBottom;
			boundLeft = -boundLeft;
		}
		boundTop = -boundBottom;
		boundRight = -boundLeft;
	}
}
