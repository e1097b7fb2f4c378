/*
 * Drives the mega-prize banner. Show and Hide track which of two jackpot kinds is active, animate
 * a large panel in, slide a mini strip under it only when both kinds are active, and poll the
 * prize every five seconds into the large spinning bar while shown. Init must run before Show or
 * Hide, because it finds the child objects, captures the strip's starting position and registers
 * the win handler with the game client. A win event opens the winner dialog when the display name
 * matches the local player's; for anyone else it runs a scrolling promotion message.
 */
using UnityEngine;
using System;
using System.Collections;
using RENNETRA.Models.WebApi;
using PathologicalGames;
using DG.Tweening;
using RENNETRA.Services;
using RENNETRA.Utilities;

public class BCDXUIMegaprize : ComplexMonobehaviour
{
	public static BCDXUIMegaprize instance;

	private const float PANEL_SHOWING_ANIMATION_TIME = 1f;

	private GameObject _largePanel;
	private GameObject _miniPanel;
	private Vector3 _miniPanelPosition;
	
	private BCDXUISpinningBar _largeSpinningBar;
	private BCDXUISpinningBar _miniSpinningBar;

	private GameObject _normalPivot;
	private GameObject _minimizePivot;

	private RENNETRAGameClient client;

	private Coroutine _pollCoroutine;

	private bool _isLargeJackpotActive;
	private bool _isMiniJackpotActive;
	
	public override void Init ()
	{
		// Only the first initialized banner becomes the static instance, and only it clears it on
		// destroy.
		if (instance == null) {
			instance = this;
		}
		
		_normalPivot = FindChild ("@NormalPivot");
		_minimizePivot = FindChild ("@MinimizePivot");
		_largePanel = FindChild ("@LargePanel");
		_miniPanel = FindChild ("@MiniPanel");
		_miniPanelPosition = _miniPanel.transform.localPosition;
		_largeSpinningBar = FindChild<BCDXUISpinningBar> ("@LargeValue");
		_miniSpinningBar = FindChild<BCDXUISpinningBar> ("@MiniValue");
		_largeSpinningBar.Init ();
		_miniSpinningBar.Init ();
		
		client = RENNETRAGameClient.instance;
		client.RegisterWinMegaPrizeEvent (gameObject, OnWinMegaPrizeEvent);
		
		_largePanel.SetActive (false);
		_miniPanel.SetActive (false);
	}

	private void OnDestroy ()
	{
		if (instance == this) {
			instance = null;
		}
	}
	
	public void Show (JackpotType jackpotType)
	{
		// Read before the flags change, so it tells whether a banner was already up; it picks the
		// mini strip's delay below.
		bool wasAnyJackpotActive = _isLargeJackpotActive || _isMiniJackpotActive;
		switch (jackpotType) {
			case JackpotType.Large:
				_isLargeJackpotActive = true;
				break;
			case JackpotType.Mini:
				_isMiniJackpotActive = true;
				break;
		}

		// Pops the large panel in only when it is hidden. It starts at one-fifth scale on the
		// normal pivot, spins and grows for one second, then moves to the minimize pivot at 0.7
		// scale over half a second.
		if (!_largePanel.activeSelf) {
			_largePanel.SetActive (true);
			_largePanel.transform.position = _normalPivot.transform.position;
			_largePanel.transform.localScale = Vector3.one / 5;
			_largePanel.transform.localRotation = Quaternion.identity;

			// Kills any sequence still targeting the panel, so two animations do not fight over
			// its transform.
			DOTween.Kill (_largePanel);
			Sequence sequence = DOTween.Sequence ().SetTarget (_largePanel);
			sequence.Append (_largePanel.transform.DOScale (Vector3.one, PANEL_SHOWING_ANIMATION_TIME))
					.Join (_largePanel.transform.DOLocalRotate (new Vector3 (0, 0, 360), PANEL_SHOWING_ANIMATION_TIME, RotateMode.WorldAxisAdd))
					.Append (_largePanel.transform.DOMove (_minimizePivot.transform.position, 0.5f))
					.Join (_largePanel.transform.DOScale (new Vector3 (0.7f, 0.7f, 0.7f), 0.5f));
		}
		
		if (_isLargeJackpotActive && _isMiniJackpotActive) {
			DOTween.Kill (_miniPanel.transform);
			_miniPanel.SetActive (true);
			// Relative move from the strip's first position, so each call slides it the same 57
			// units down.
			_miniPanel.transform.localPosition = _miniPanelPosition;
			// With nothing active before, the strip waits 2.75 seconds, after the large panel's
			// 1.5-second intro has ended; if a banner was already showing, it waits 0.25 seconds.
			_miniPanel.transform.DOMoveY (-57, 0.5f)
					.SetRelative (true)
					.SetDelay (wasAnyJackpotActive ? 0.25f : 2.75f);
		} else {
			_miniPanel.SetActive (false);
		}

		// Restarts the poll on every Show, so only one runs and Hide stops it.
		if (_pollCoroutine != null) {
			StopCoroutine (_pollCoroutine);
		}
		_pollCoroutine = StartCoroutine (PollUpdateMegaPrize ());
	}

	public void Hide (JackpotType jackpotType)
	{
		switch (jackpotType) {
			case JackpotType.Large:
				_isLargeJackpotActive = false;
				break;
			case JackpotType.Mini:
				_isMiniJackpotActive = false;
				break;
		}
		// Any Hide removes the mini strip, because both kinds can no longer be active at once.
		_miniPanel.SetActive (false);
		
		// The large panel stays up while either kind remains active.
		if (!_isLargeJackpotActive && !_isMiniJackpotActive) {
			_largePanel.SetActive (false);
		}

		// The poll stops even if the other kind is still active; the next Show starts it again.
		if (_pollCoroutine != null) {
			StopCoroutine (_pollCoroutine);
		}
	}

	public void UpdatePrize (int prize)
	{
		_largeSpinningBar.SetValue (prize);
	}

	private void OnWinMegaPrizeEvent (NMWinMegaPrize evt, Exception e)
	{
		string message = string.Format (RENNETRALocalization.instance.GetString (RENNETRAStringConst.MEGAPRIZE_WINNER_PROMOTION), evt.WinUserDisplayName, evt.WinCashPrize);

		bool isMyself = evt.WinUserDisplayName == client.MySelf.DisplayName;
		if (isMyself) {
			RENNETRAGuiManager.ShowPanel (RENNETRAGuiManager.instance.guiMegaprizeWinner, evt.WinCashPrize);
		} else {
			BCDXUITextRun.instance.SetMessage (message);
			BCDXUITextRun.instance.Run (25f);
		}
	}

	private IEnumerator PollUpdateMegaPrize ()
	{
		while (true) {
			// Each answer animates the large bar to the fetched prize; the loop sleeps five
			// seconds whether or not the answer has arrived.
			JackpotService.instance.GetMegaPrize ((MegaPrize p) => UpdatePrize (p.prize));
			yield return new WaitForSeconds (5);
		}
	}
}
