/*
 * Shows a win, deuce or lose result with a scale-in tween. The OK button or an automatic timer
 * then calls the callback in BCDXUIVSModeResultParams. Deuce outranks isWinner, and the prize
 * shows as "+" on a win and "-" on a loss. A set coinAttractor also sends the diamond particles
 * toward it before the automatic confirm.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class BCDXUIVSModeResultParams
{
    public bool isWinner;
    public bool isDeuce;
	public int prize;
    public GameObject coinAttractor;
    public Action callback;
}

public class BCDXUIVSModeResult : BCDXUIBaseDialogHandler
{
    public GameObject win;
    public GameObject deuce;
    public GameObject lose;

    public UILabel winLabel;
    public UILabel loseLabel;

	public BoxCollider btnOKCollider;

	public ParticleSystem diamondCollect;
	private ParticleAttractor _diamondCollectAttractor;

	private float autoOKTime;

    private BCDXUIVSModeResultParams currentParams;

	public override void Init ()
	{
		base.Init ();

		_diamondCollectAttractor = diamondCollect.GetComponent<ParticleAttractor>();
	}

	public override void OnBeginShow (object parameter)
	{
        this.currentParams = (BCDXUIVSModeResultParams)parameter;

        win.SetActive(false);
        deuce.SetActive(false);
        lose.SetActive(false);

		// OK stays unclickable until AutoOK enables it after 3 s. With null params it stays
		// disabled and no timer starts.
		this.btnOKCollider.enabled = false;

        if (currentParams == null) {
            return;
        }

        GameObject target = null;

        if (currentParams.isDeuce) {
            target = deuce;
            deuce.SetActive (true);
			// AutoOK reassigns the attractor whenever coinAttractor is set, so this clear holds
			// only without one.
			_diamondCollectAttractor.attractor = null;
        }
        else if (currentParams.isWinner) {
            target = win;
            win.SetActive(true);
			winLabel.text = "+" + currentParams.prize.ToString();
        }
        else {
            target = lose;
            lose.SetActive(true);

			loseLabel.text = "-" + currentParams.prize.ToString();
        }

        // anim scale
        target.transform.localScale = Vector3.zero;
        DOTween.To(() => target.transform.localScale, s => target.transform.localScale = s, Vector3.one, 0.5f).SetEase(Ease.OutBack);

		// Stopping first keeps a timer from an earlier show from firing a second callback.
		this.StopAllCoroutines ();
		StartCoroutine (AutoOK ());
	}

	void OnClick()
	{
		UnityEngine.GameObject go = UICamera.selectedObject;
		switch(go.name) {
		case "BtnOK":
			// Stops the timer so a click is not followed by the automatic confirm.
			this.StopAllCoroutines();
			this.OnBtnOK();
			break;
		}
	}

	IEnumerator AutoOK()
	{
		yield return new WaitForSeconds (3);

		this.btnOKCollider.enabled = true;

        if (this.currentParams.coinAttractor != null)
        {
			_diamondCollectAttractor.attractor = this.currentParams.coinAttractor;
            diamondCollect.Play();

            yield return new WaitForSeconds(2);
        }

		// The total wait is 3 + 2 = 5 s, or 7 s when particles play.
		yield return new WaitForSeconds (2);
        this.OnBtnOK();
	}

    private void OnBtnOK()
    {
        if (this.currentParams != null)
        {
            this.currentParams.callback();
        }
    }
}
