/*
 * Plays the mega-prize winner dialog. OnBeginShow sets the prize on the bar without animation,
 * pops the container from one-fifth scale to full size in half a second, holds for two seconds,
 * fades the panel out over half a second, then hides itself through the GUI manager. Meanwhile a
 * coroutine spawns three pooled spoof effects half a second apart at slightly different offsets.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections;
using DG.Tweening;

public class BCDXUIMegaprizeWinner : BCDXUIBaseDialogHandler
{
	public Transform container;
	public BCDXUISpinningBar labelWinnerPrize;

	private UIPanel _panel;
	private Vector3 popInStartScale;

	private SpawnPool effectPool;
	private GameObject magicSpoofPrefab;
	
	public override void OnInit ()
	{
		base.OnInit ();
		_panel = GetComponent<UIPanel> ();
		popInStartScale = Vector3.one / 5;
		container.localScale = popInStartScale;

		// OnInit must run before any show, because SpawnEffect uses this pool and the prefab
		// loaded below.
		effectPool = PoolManager.Pools ["effects"];
		magicSpoofPrefab = (GameObject)Resources.Load ("RENNETRA/Effect/id_eff_magic_spoof_yellow", typeof(GameObject));
	}

	public override void OnBeginShow (object parameter)
	{
		// The parameter must be a boxed int prize; any other type throws on this cast.
		labelWinnerPrize.SetValue ((int)parameter, false);

		// Cancels effect spawns left over from an earlier show, so a reshow starts its three
		// effects fresh.
		StopAllCoroutines ();
		_panel.alpha = 1;
		container.localScale = popInStartScale;
		// An earlier show's sequence is killed, so its fade and hide do not close this one.
		DOTween.Kill (container);
		Sequence sequence = DOTween.Sequence ().SetTarget (container);
		sequence.Append (container.DOScale (Vector3.one, 0.5f))
				.AppendInterval (2)
				.Append (DOTween.To (() => _panel.alpha , a => _panel.alpha = a, 0, 0.5f))
                .OnComplete (() => RENNETRAGuiManager.HidePanel (RENNETRAGuiManager.instance.guiMegaprizeWinner));

		StartCoroutine (SpawnEffect ());
	}

	private IEnumerator SpawnEffect ()
	{
		Transform effect = effectPool.Spawn (magicSpoofPrefab.transform);
		effect.localPosition = new Vector3 (0, -15, 0);
		effect.GetComponent<RENNETRAEffect_Spoof> ().Setup(effectPool);

		yield return new WaitForSeconds (0.5f);
		
		effect = effectPool.Spawn (magicSpoofPrefab.transform);
		effect.localPosition = new Vector3 (-5, -15, 2);
		effect.GetComponent<RENNETRAEffect_Spoof> ().Setup(effectPool);

		yield return new WaitForSeconds (0.5f);
		
		effect = effectPool.Spawn (magicSpoofPrefab.transform);
		effect.localPosition = new Vector3 (3, -15, -2);
		effect.GetComponent<RENNETRAEffect_Spoof> ().Setup(effectPool);
	}
}
