using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Zoom steps, pan speeds and offsets of the train view and the explore view; the lists of one
/// view are indexed by the same zoom step.
/// </summary>
[CreateAssetMenu(fileName = "CameraSettings", menuName = "ScriptableObjects/CameraSettings")]
public class SOCameraSettings : ScriptableObject
{
    [Header("Train View")]
    public List<float> cameraZoomSteps = new List<float>();
    public List<float> cameraSpeed = new List<float>();
    public List<float> cameraYOffsetSteps = new List<float>();
    public float keyboardMovementMult = 1f;

    [Header("Explore View")]
    public List<float> exploreCameraZoomSteps = new List<float>();
    public List<float> exploreCameraSpeed = new List<float>();
    public float cameraZoffset = -10f;
    public float exploreCameraMinOffset;
    public float exploreCameraMaxOffset;
}
