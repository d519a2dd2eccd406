/*
 * Plain container bundling a virtual camera with its current zoom step and its per-step zoom,
 * vertical offset and speed lists, plus offset limits.
 */
using Cinemachine;
using System.Collections.Generic;

public class CameraData
{
	public int currentZoomStep;
	public CinemachineVirtualCamera virtualCam;
	public List<float> cameraZoomSteps = new List<float>();
	public List<float> cameraYOffsetSteps = new List<float>();
	public List<float> cameraSpeed = new List<float>();
	public float minXoffset;
	public float maxXoffset;
	public float minYoffset;

	public CameraData(int currentZoomStep, CinemachineVirtualCamera virtualCam, List<float> cameraZoomSteps, List<float> cameraYOffsetSteps, List<float> cameraSpeed)
	{
		this.currentZoomStep = currentZoomStep;
		this.virtualCam = virtualCam;
		// The lists are stored by reference, replacing the empty defaults; the offset limits are
		// not set here and stay 0.
		this.cameraZoomSteps = cameraZoomSteps;
		this.cameraYOffsetSteps = cameraYOffsetSteps;
		this.cameraSpeed = cameraSpeed;
	}
}
