/*
 * A target that gives a position for each type string and is notified on arrival.
 */
using UnityEngine;

public interface IBCDXCollectibleTarget
{
    Vector3 GetTargetPos(string type);
    void OnReachTarget(string type);
}
