/*
 * Choices for hiding a panel, and delegate types for mapping assets to paths, paths to GUIDs and
 * back, and loading an asset by path and type.
 */
using System;

public enum GUIPanelHideAction
{
    Disable,
    Destroy
}

public delegate string GetAssetPathDelegate(UnityEngine.Object asset);
public delegate string GUIDFromPathDelegate(string path);
public delegate string PathFromGUIDDelegate(string guid);
public delegate UnityEngine.Object LoadAssetDelegate(string path, Type type);
