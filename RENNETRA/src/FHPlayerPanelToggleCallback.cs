using UnityEngine;

/// <summary>
/// Hàm Callback khi toggle visible cho player panel.
/// </summary>
public delegate void FHPlayerPanelToggleCallback(RENNETRAPlayerController player,bool isShowed);
