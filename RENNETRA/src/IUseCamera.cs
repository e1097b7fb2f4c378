/*
 * Objects holding a render camera, set either with a passed Camera or without an argument.
 */
using UnityEngine;

public interface IUseCamera
{
    void SetCamera();
    void SetCamera(Camera c);
    Camera RenderCamera { set; get; }
}
