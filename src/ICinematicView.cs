/*
 * Camera view that meets the ICameraView contract with no behaviour, so choosing it changes no
 * camera position, zoom or transition.
 */
using Cinemachine;
using UnityEngine;

/// <summary>
/// Placeholder view; every member is empty.
/// </summary>
public class ICinematicView : ICameraView
{
    public void CameraInit()
    {
    }

    public void CameraTransition()
    {
    }

    public void CameraUpdate()
    {
    }

    public void CameraZoomInOutWithStep()
    {
    }

    public void SetTargetPosition(Vector2 position)
    {
        
    }

    public void SetTargetPosition(Transform transform)
    {

    }
}
