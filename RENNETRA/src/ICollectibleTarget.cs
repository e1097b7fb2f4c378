/*
 * Same two members as IBCDXCollectibleTarget, yet the two interfaces are separate types.
 */
using UnityEngine;

public interface ICollectibleTarget
{
    Vector3 GetTargetPos(string type);
    void OnReachTarget(string type);
}
