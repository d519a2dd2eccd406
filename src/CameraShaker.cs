/*
 * Fires a Cinemachine impulse when a train car drops; impulses ignore time scale, so they also
 * play while the game is paused.
 */
using Cinemachine;
using UnityEngine;

public class CameraShaker : MonoBehaviour
{
	[SerializeField]
	private CinemachineImpulseSource source;

	public void TrainCarDropShake()
	{
		source.GenerateImpulse();
	}

	private void Start()
	{
		CinemachineImpulseManager.Instance.IgnoreTimeScale = true;
	}
}
