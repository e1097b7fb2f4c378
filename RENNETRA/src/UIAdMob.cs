/*
 * Shows and hides a banner ad overlay. Hide(false) returns early unless FHAdMob reports that an ad
 * is needed and the internet is reachable, then creates the banner or reveals it through
 * ReallyShow. ReallyShow starts a 30-second wait before the close button appears. Hide(true) hides
 * the banner, collider and close button, and plays the notice if the hide came from a click.
 */
using UnityEngine;
using System.Collections;

public class UIAdMob : MonoBehaviour {
    public static UIAdMob instance;
	
	public GameObject collider;
	public GameObject closeObj;
	#region *** SHARE ***
	public FHTextFadeOut notify;
	private bool isCloseClicked;
	private bool isNeedShowing;
	private bool isBannerShowed;
	#endregion
	
	// Use this for initialization
	void Awake() {
        if (instance == null)
        {
            instance = this;
        }

		collider.SetActive(false);
		closeObj.SetActiveRecursively(false);
		notify.Hide();
		
		isNeedShowing = false;
		isBannerShowed = false;
		isCloseClicked = false;
	}
	
	public void Hide(bool hide) {
		if (hide) {
			isNeedShowing = false;
			isBannerShowed = false;
			collider.SetActive(false);
			closeObj.SetActiveRecursively(false);
			AdMobBinding.HideBanner(true);
			// CLOSE NOTIFY
			if (isCloseClicked) {
				notify.StartEffect();
			}
		} else {
			Debug.LogError("[AdMob] Need: " + FHAdMob.instance.IsAdMobNeedShowing());
            if (!FHAdMob.instance.IsAdMobNeedShowing()) {
				return;
			}
			
			isNeedShowing = true;
			isBannerShowed = false;
			
			if (BCDXHTTPClient.isInternetReachable && !isBannerShowed) {
				Debug.LogError("[AdMob] Show banner!");
                if (!FHAdMob.instance.isBannerCreated) {
                    FHAdMob.instance.CreateBanner();
				} else {
					ReallyShow();
				}
			}
		}
	}
	
	private IEnumerator AutoShowClose() {
		yield return new WaitForSeconds(30);
		closeObj.SetActiveRecursively(true);
	}
	
	private void ReallyShow() {
		AdMobBinding.HideBanner(false);
		closeObj.SetActiveRecursively(false);
		notify.Hide();
		// Cancels any pending close timer, so showing again restarts the 30-second countdown
		// instead of running two.
		StopAllCoroutines();
		StartCoroutine(AutoShowClose());
		isBannerShowed = true;
		isCloseClicked = false;
	}
	
	private void OnClick() {
		switch (UICamera.hoveredObject.name) {
			case "Close":
				isCloseClicked = true;
				Hide(true);
				break;
			case "Notify":
				isCloseClicked = true;
				break;
		}
	}
}
