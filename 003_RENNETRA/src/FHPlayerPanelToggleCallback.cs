using UnityEngine;

/// <summary>
/// Hàm Callback khi toggle visible cho player panel.
/// </summary>
public delegate void FHPlayerPanelToggleCallback(FHPlayerMultiController player,bool isShowed);
